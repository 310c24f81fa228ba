/*
 * Trigger zone that shows openMenu while the player stands in it. When the player presses up
 * inside it, it hides the menu, sends Falling up the hierarchy and switches itself off for
 * timeDetector seconds through DetectorRenew.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MimikDetector : MonoBehaviour
{
    private Collider2D _collider;
    private bool _activeObject;
    private float _verticalInput;
    private Player player;
    
    public float timeDetector;
    public GameObject openMenu;

    private void Awake()
    {
        _collider = GetComponent<Collider2D>();
        player = FindObjectOfType<Player>();
    }

    private void Start()
    {
        _activeObject = true;
    }

    private void Update()
    {
        // Vertical input is read only while the player is not dying, so after that it keeps its
        // last value.
        if(!player.GetIsDying())
        {
            _verticalInput = player.GetVerticalInput();
        }
    }
    private void OnTriggerStay2D(Collider2D collision)
    {
        if (this.gameObject.activeSelf)
        {
            if (collision.CompareTag("Player") && _activeObject)
            {
                openMenu.SetActive(true);
            }

            if (collision.CompareTag("Player") && _verticalInput > 0)
            {
                openMenu.SetActive(false);
                StartCoroutine("DetectorRenew");
                this.gameObject.SendMessageUpwards("Falling");
            }

        }

    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (this.gameObject.activeSelf)
        {
            if (collision.CompareTag("Player"))
            {
                openMenu.SetActive(false);
            }
        }

    }

    /// <summary>
    /// Disabling the collider stops further trigger events, and _activeObject blocks the menu from
    /// reopening until both are restored.
    /// </summary>
    private IEnumerator DetectorRenew()
    {
        _collider.enabled = false;
        _activeObject = false;
        yield return new WaitForSeconds(timeDetector);
        _collider.enabled = true;
        _activeObject = true;
        StopCoroutine("DetectorRenew");
    }
}
