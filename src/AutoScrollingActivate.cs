/*
 * A trigger zone that works through the first AutoCameraScrolling found in the scene. When
 * _canActivate is off, a Player entering sends the scroller to the right or left point, as
 * _isRight says. When it is on, a Player leaving calls AutoScrollActivate instead.
 */
using UnityEngine;

public class AutoScrollingActivate : MonoBehaviour
{
    [SerializeField]
    private bool _isRight;
    [SerializeField]
    private bool _canActivate;

    private void Start()
    {
        
    }

    private void Update()
    {
        
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player") && _isRight && !_canActivate)
        {
            FindObjectOfType<AutoCameraScrolling>().RightPosition();
        }

        if (collision.CompareTag("Player") && !_isRight && !_canActivate)
        {
            FindObjectOfType<AutoCameraScrolling>().LeftPosition();
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if(collision.CompareTag("Player") && _canActivate)
        {
            FindObjectOfType<AutoCameraScrolling>().AutoScrollActivate();
        }
    }
}
