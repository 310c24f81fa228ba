/*
 * Moves a Rigidbody2D back and forth along x between a left point and a right point. An entry call
 * puts the body on one point, and after _timeWaiting seconds a coroutine sets the flag that makes
 * Update push it toward the other point at _speed. Once it is within _limit of that point it stops
 * and records which side it rests on. AutoScrollActivate then switches that side's collider back
 * on, since the move switched it off.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AutoCameraScrolling : MonoBehaviour
{
    private Rigidbody2D _rigidbody;
    private bool _isMovingLeft;
    private bool _isMovingRight;
    private bool _isLeft;
    private bool _isRight;

    [SerializeField]
    private Transform _leftPoint;
    [SerializeField]
    private Transform _rightPoint;
    [SerializeField]
    private Vector2 _direction;
    [SerializeField]
    private float _speed;
    [SerializeField]
    private float _limit;
    [SerializeField]
    private float _timeWaiting;

    private void Awake()
    {
        _rigidbody = GetComponent<Rigidbody2D>();
    }

    private void Start()
    {
        _isMovingLeft = false;
        _isMovingRight = false;
    }

    private void Update()
    {
        // Distances are measured on x only. _direction is overwritten here, so its Inspector value
        // is replaced as soon as a move starts.
        if(_isMovingLeft && Mathf.Abs(gameObject.transform.position.x - _leftPoint.position.x) >= _limit)
        {
            _isMovingRight = false;
            _isLeft = false;
            _direction = Vector2.left;
            _rigidbody.velocity = new Vector2(_direction.x * _speed, _direction.y * _speed);
            _leftPoint.GetComponent<Collider2D>().enabled = false;
        }
        else if(_isMovingLeft && Mathf.Abs(gameObject.transform.position.x - _leftPoint.position.x) < _limit)
        {
            _isMovingLeft = false;
            _isLeft = true;
            _direction = Vector2.zero;
            _rigidbody.velocity = new Vector2(_direction.x * _speed, _direction.y * _speed);
            Debug.Log("Punto izquierdo");
        }
        else if(_isMovingRight && Mathf.Abs(gameObject.transform.position.x - _rightPoint.position.x) >= _limit)
        {
            _isMovingLeft = false;
            _isRight = false;
            _direction = Vector2.right;
            _rigidbody.velocity = new Vector2(_direction.x * _speed, _direction.y * _speed);
            _rightPoint.GetComponent<Collider2D>().enabled = false;
        }
        else if(_isMovingRight && Mathf.Abs(gameObject.transform.position.x - _rightPoint.position.x) < _limit)
        {
            _isMovingRight = false;
            _isRight = true;
            _direction = Vector2.zero;
            _rigidbody.velocity = new Vector2(_direction.x * _speed, _direction.y * _speed);
            Debug.Log("Punto derecho");
        }
    }

    /// <summary>
    /// Teleports the body to the left point and then waits before moving right. Calling this again
    /// during the wait starts a second coroutine, and that coroutine sets the same flag.
    /// </summary>
    public void LeftPosition()
    {
        _rigidbody.transform.position = new Vector2(_leftPoint.position.x, _leftPoint.position.y);
        StartCoroutine("GoingRight");
    }
    IEnumerator GoingRight()
    {
        yield return new WaitForSeconds(_timeWaiting);
        _isMovingRight = true;
    }

    
    public void RightPosition()
    {
        _rigidbody.transform.position = new Vector2(_rightPoint.position.x, _rightPoint.position.y);
        StartCoroutine("GoingLeft");
    }
    IEnumerator GoingLeft()
    {
        yield return new WaitForSeconds(_timeWaiting);
        _isMovingLeft = true;
    }


    /// <summary>
    /// Switches on the collider of the point where the body last stopped, checking the left side
    /// first; if neither stop flag is set, nothing changes.
    /// </summary>
    public void AutoScrollActivate()
    {
        if (_isLeft)
        {
            _leftPoint.GetComponent<Collider2D>().enabled = true;
        }
        else if (_isRight)
        {
            _rightPoint.GetComponent<Collider2D>().enabled = true;
        }
    }
}
