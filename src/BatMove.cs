/*
 * Moves a bat and plays its sounds. Each frame Update picks a velocity: straight flight along
 * _direction, or a wave whose vertical speed follows a sine. Once DyingState is called, the bat
 * falls at one unit per second until the ground check hits, and then it stops. LateUpdate sets the
 * matching Hurt or Death animator trigger. BatHealth reaches DyingState and SoundDemon through
 * SendMessageUpwards.
 */
using UnityEngine;

public class BatMove : MonoBehaviour
{
    private Animator _animator;
    private Rigidbody2D _rigidbody;
    private AudioSource _audioSource;

    private float _angle;
    private float _velocityX;
    private float _velocityY;

    private bool _dying;
    private bool _death;
    private bool _isGrounded;

    [SerializeField]
    private bool _straight;
    [SerializeField]
    private float _rotationRadiusX;
    [SerializeField]
    private float _rotationRadiusY;
    [SerializeField]
    private float _angularSpeed;
    [SerializeField]
    private float _groundRadius;
    [SerializeField]
    private Vector2 _direction;


    [SerializeField]
    private LayerMask _groundMask;

    private Player player;

    public AudioClip audioStart;
    public AudioClip audioDamage;
    public AudioClip audioAttack;
    public AudioClip audioDeath;
    public AudioClip audioStun;

    public Transform groundPoint;

    private void Awake()
    {
        _animator = GetComponent<Animator>();
        _rigidbody = GetComponent<Rigidbody2D>();
        _audioSource = GetComponent<AudioSource>();
        player = FindObjectOfType<Player>();
    }

    private void Start()
    {
        _dying = false;
        _death = false;
        SoundDemon(1);

        // A bat moving right gets its x scale set to −1, which mirrors the sprite.
        if (_direction.x > 0)    
        {
            transform.localScale = new Vector3(-1f, transform.localScale.y, transform.localScale.z);
        }
        
    }

    private void Update()
    {
        _isGrounded = Physics2D.OverlapCircle(groundPoint.position, _groundRadius, _groundMask);

        if (_isGrounded && _dying)
        {
            _death = true;
        }

        if (_straight && !_dying)
        {
            _velocityX = _direction.x;
            _velocityY = _direction.y;
            _rigidbody.velocity = new Vector2(_velocityX * _angularSpeed, _velocityY * _angularSpeed);
        }

        // In wave mode the x speed is _direction.x unscaled, and _angularSpeed only advances the
        // sine phase in radians per second. Example: with _angularSpeed 2, after 0.785 s the angle
        // is 1.57 and its sine is 1, so the y speed equals _rotationRadiusY.
        if (!_straight && !_dying)
        {
            _velocityX = _direction.x;
            _velocityY = Mathf.Sin(_angle) * _rotationRadiusY;
            _rigidbody.velocity = new Vector2(_velocityX, _velocityY);
            _angle += Time.deltaTime * _angularSpeed;
        }

        // The landing check comes after this, so on the frame the ground is reached, the stop
        // overrides the downward fall.
        if (_dying)
        {
            _rigidbody.velocity = Vector2.down;
        }

        if (_death && _dying)
        {
            _rigidbody.velocity = Vector2.zero;
        }
    }

    private void LateUpdate()
    {
        // These triggers are set again every frame for as long as the state holds.
        if (_dying)
        {
            _animator.SetTrigger("Hurt");
        }

        if (_death)
        {
            _animator.SetTrigger("Death");
        }
    }

    public void DyingState()
    {
        _dying = true;
    }

    public void DeathState()
    {
        _death=true;
    }

    /// <summary>
    /// Codes 1 to 5 select the start, damage, attack, death and stun clips. Each one replaces
    /// whatever is playing, and other codes do nothing.
    /// </summary>
    public void SoundDemon(int code)
    {
        if (code == 1)
        {
            _audioSource.clip = audioStart;
            _audioSource.Play();
        }

        if (code == 2)
        {
            _audioSource.clip = audioDamage;
            _audioSource.Play();
        }

        if (code == 3)
        {
            _audioSource.clip = audioAttack;
            _audioSource.Play();
        }

        if (code == 4)
        {
            _audioSource.clip = audioDeath;
            _audioSource.Play();
        }

        if (code == 5)
        {
            _audioSource.clip = audioStun;
            _audioSource.Play();
        }
    }

    public bool GetPlayerDying()
    {
        return player.GetIsDying();

    }
}
