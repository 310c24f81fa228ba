/*
 * When the player enters this trigger, it disables its own collider so it fires only once, then
 * sends Fall up the hierarchy.
 */
using UnityEngine;

public class DetectionSpikes : MonoBehaviour
{
	private Collider2D _collider;

	private void Awake()
	{
		_collider = GetComponent<Collider2D>();

	}

	
	private void OnTriggerEnter2D(Collider2D collision)
	{
		if (gameObject.activeSelf&&collision.CompareTag("Player")&&gameObject.activeSelf)
		{
			_collider.enabled=false;
			gameObject.SendMessageUpwards("Fall");
		}
	}



}
