/*
 * Moves a platform back and forth along one axis by setting its Rigidbody2D velocity every frame,
 * and pauses at each end point. Update and the two waiting coroutines pass the direction flags
 * back and forth: arriving clears one flag, and after the wait the coroutine sets the other.
 * Horizontal platforms also send their x velocity to a player in contact with them through
 * messages.
 */
using System.Collections;
using UnityEngine;

public class MovingPlatform : MonoBehaviour
{
    public Transform point1, point2;
    private Rigidbody2D _rigidbody;
    [SerializeField] float _speed;
    [SerializeField] float _waitingTime;
    [SerializeField] bool _vertical;
    /// <summary>
    /// The two direction flags are never both true; both false means the platform is waiting at an
    /// end.
    /// </summary>
    private bool _towardsPoint1, _towardsPoint2, _isPlayer;

    private void Awake()
    {
        _rigidbody = GetComponent<Rigidbody2D>();
    }
    private void Start()
    {
        _towardsPoint1 = true;
        _towardsPoint2 = false;
        _isPlayer = false;
        // Moving toward point1 always means the positive axis direction, so point1 must lie above
        // (vertical) or right of (horizontal) the start for the platform to reach it.
        if (_vertical) { _rigidbody.velocity = new Vector2(0, 1 * _speed); }
        else { _rigidbody.velocity = new Vector2(1 * _speed, 0); }
    }
    private void Update()
    {
        if (_vertical)
        {
            if (_towardsPoint1) { _rigidbody.velocity = new Vector2(0, 1 * _speed); }
            if (_towardsPoint2) { _rigidbody.velocity = new Vector2(0, -1 * _speed); }

            // Arrival is judged only on the movement axis, within 0.05 units of the end point's
            // coordinate; clearing the flag first keeps this branch from starting the coroutine
            // again next frame.
            if (_towardsPoint1 & !_towardsPoint2 && Mathf.Abs(gameObject.transform.position.y - point1.position.y) < 0.05f)
            {
                _towardsPoint1 = false;
                StartCoroutine("WaitingPoint1");
            }
            else if (!_towardsPoint1 && _towardsPoint2 && Mathf.Abs(gameObject.transform.position.y - point2.position.y) < 0.05f)
            {
                _towardsPoint2 = false;
                StartCoroutine("WaitingPoint2");
            }
        }
        else if (!_vertical)
        {
            if (_towardsPoint1) { _rigidbody.velocity = new Vector2(1 * _speed, 0); }
            if (_towardsPoint2) { _rigidbody.velocity = new Vector2(-1 * _speed, 0); }

            if (_towardsPoint1 & !_towardsPoint2 && Mathf.Abs(gameObject.transform.position.x - point1.position.x) < 0.05f)
            {
                _towardsPoint1 = false;
                StartCoroutine("WaitingPoint1");
            }
            else if (!_towardsPoint1 && _towardsPoint2 && Mathf.Abs(gameObject.transform.position.x - point2.position.x) < 0.05f)
            {
                _towardsPoint2 = false;
                StartCoroutine("WaitingPoint2");
            }
        }

        // Holds the platform still for the whole wait, since neither direction line above
        // overwrites last frame's velocity while both flags are false.
        if (!_towardsPoint1 && !_towardsPoint2) { _rigidbody.velocity = Vector2.zero; }
    }

    /// <summary>
    /// Runs after arrival at point1; once _waitingTime seconds pass it turns the platform toward
    /// point2.
    /// </summary>
    IEnumerator WaitingPoint1()
    {
        yield return new WaitForSeconds(_waitingTime);
        _towardsPoint2 = true;
    }
    IEnumerator WaitingPoint2()
    {
        yield return new WaitForSeconds(_waitingTime);
        _towardsPoint1 = true;
    }

    private void OnCollisionStay2D(Collision2D collision)
    {
        // Only horizontal platforms pass their current x velocity, on every physics step of
        // contact, to an OnPlatforming method on the player or its parents.
        if (collision.gameObject.CompareTag("Player") && !_vertical)
        {
            collision.gameObject.SendMessageUpwards("OnPlatforming", new Vector2(_rigidbody.velocity.x, 0));
        }
    }
    private void OnCollisionExit2D(Collision2D collision)
    {
        // Sent in both modes, so the player is told about leaving a vertical platform even though
        // it never got OnPlatforming from it.
        if (collision.gameObject.CompareTag("Player"))
        {
            collision.gameObject.SendMessageUpwards("OnPlatformingExit");
        }
    }
}
