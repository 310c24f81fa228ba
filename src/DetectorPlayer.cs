/*
 * When the player enters this trigger, it sends Falling up the hierarchy, then disarms itself for
 * timeDetector seconds before re-arming.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DetectorPlayer : MonoBehaviour
{
	private Collider2D _collider;

	public float timeDetector;

	private bool _isDetecting;


	private void Awake()
	{
		_collider = GetComponent<Collider2D>();

	}

	private void Update()
	{

	}
	private void OnTriggerEnter2D(Collider2D collision)
	{
		if (gameObject.activeSelf && collision.CompareTag("Player") && gameObject.activeSelf&&_isDetecting==false)
		{
			_isDetecting = true;
			StartCoroutine("DetectorRenew");
			gameObject.SendMessageUpwards("Falling");

		}
	}
	private void OnTriggerExit2D(Collider2D collision)
	{
		if (collision.CompareTag("Player"))
		{
			if (gameObject.activeSelf)
			{
				
			}
		}
	}
	/// <summary>
	/// With timeDetector set to 2, any entry within the next 2 seconds is ignored, because the
	/// collider is off and _isDetecting stays true until both are reset.
	/// </summary>
	IEnumerator DetectorRenew()
	{
		_collider.enabled=false;
		yield return new WaitForSeconds(timeDetector);
		_collider.enabled=true;
		_isDetecting = false;
		StopCoroutine("DetectorRenew");
	}


}
