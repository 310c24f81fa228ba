/*
 * Moves a platform around an elliptical loop by setting its velocity, and passes that velocity to
 * a touching Player through SendMessageUpwards.
 */
using UnityEngine;

public class CirclePlatform : MonoBehaviour
{
    [SerializeField]
    private Transform _rotationCenter;
    [SerializeField]
    private float _rotationRadiusX;
    [SerializeField]
    private float _rotationRadiusY;
    [SerializeField]
    private float _angularSpeed;

    private float _velocityX;
    private float _velocityY;
    private float _angle;
    private Vector2 _startPosition;
    private Rigidbody2D _rigidbody;

    private void Awake()
    {
        _rigidbody = GetComponent<Rigidbody2D>();
    }

    private void Start()
    {
        _startPosition = this.gameObject.transform.position;
    }

    /// <summary>
    /// The velocity, not the position, follows cos and sin, so the path is an ellipse with radii
    /// _rotationRadiusX / _angularSpeed and _rotationRadiusY / _angularSpeed. A radius of 2 at
    /// speed 1 gives a loop of radius 2, and at speed 2 a loop of radius 1.
    /// </summary>
    private void Update()
    {
        _velocityX = Mathf.Cos(_angle) * _rotationRadiusX;
        _velocityY = Mathf.Sin(_angle) * _rotationRadiusY;
        _rigidbody.velocity = new Vector2(_velocityX, _velocityY);
        _angle += Time.deltaTime * _angularSpeed;

    }

    

    /// <summary>
    /// Sent on every physics step while the two are in contact, so the receiver always gets the
    /// current velocity; the exit message carries no velocity.
    /// </summary>
    private void OnCollisionStay2D(Collision2D collision)
    {
        if (collision.gameObject.CompareTag("Player"))
        {
            collision.gameObject.SendMessageUpwards("OnPlatforming", _rigidbody.velocity);
        }
    }

    private void OnCollisionExit2D(Collision2D collision)
    {
        if (collision.gameObject.CompareTag("Player"))
        {
            collision.gameObject.SendMessageUpwards("OnPlatformingExit");
        }
    }
}
