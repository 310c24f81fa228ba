using UnityEngine;

/// <summary>
/// A platform that falls toward point when FallingDown is called and stops there.
/// </summary>
public class FallenBridge : MonoBehaviour
{
    #region Variables
    public Transform point;
    private Rigidbody2D _rigidbody;
    [SerializeField] private Vector2 _direction;
    [SerializeField] private float _speed;
    private bool _falling;
    private bool _stop;
    #endregion



    #region Methods

    private void Awake()
    {
        _rigidbody = GetComponent<Rigidbody2D>();
        _falling = false;
        _stop = true;
    }


    private void Update()
    {
        // When a platform falls down via a mechanism the platform falls until it reaches a certain point
        // a bigger condition to avoid stop in the middle
        if (_falling == true && _stop == true && Mathf.Abs(transform.position.y - point.position.y) > 0.1f)
        {
            _stop = false;
            _rigidbody.velocity = new Vector2(0, _direction.y * _speed);
            // Shakes the camera while falling
            CineMachineScript.Instance.CameraShake(0.5f, 0.5f);
        }

        // When it reaches or passes a point it stops there
        else if((point.position.y - transform.position.y) * _direction.y <= 0.05f && _stop != true)
        {
            _rigidbody.velocity = Vector2.zero;
            transform.position = new Vector3(transform.position.x, point.position.y, transform.position.z);
            _stop = true;
        }
    }


    // Method to call from the boss to start the falling
    public void FallingDown()
    {
        _falling = true;
    }
    #endregion
}
