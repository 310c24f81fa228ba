/*
 * Drives the fire imp. It patrols along _direction, turns at walls and ledges, and turns round
 * when the player is sensed behind it. While the detector reports the player, it stops, faces them
 * and runs a timed attack cycle through Animator bools. Update reads the overlaps and animator
 * tags, sets the stop and attack flags and then the velocity; LateUpdate sets the Walk and Attack
 * parameters and starts the coroutines. PlayerDetect, PlayerOutSight, Dying and SoundDemon are
 * message targets.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FireImpMove : MonoBehaviour
{
    private bool _isFlipped;
    private bool _isGrounded;
    private bool _isWall;
    private bool _backDetector;
    private bool _isAttacking;
    private bool _facingRight;
    private bool _canAttack;
    private bool _isDeath;
    private bool _isStun;
    private bool _isStop;
    private bool _playerDetect;
    [SerializeField] private float _speed;
    [SerializeField] private float _groundCheckRadius;
    [SerializeField] private float _wallCheckRadius;
    [SerializeField] private float _attackTime;
    [SerializeField] private float _coldDownTime;
    [SerializeField] private float _timeStunnig;
    [SerializeField] private float _backRadius;

    [SerializeField] private LayerMask _groundLayer;
    [SerializeField] private LayerMask _playerLayer;
    [SerializeField] private Vector2 _direction;
    private Rigidbody2D _rigidbody;
    private AudioSource _audioSource;
    private Animator _animator;
    public AudioClip audioStart;
    public AudioClip audioAttack;
    public AudioClip audioDeath;
    public AudioClip audioDamage;

    public Transform groundCheck;
    public Transform wallCheck;
    public Transform  backCheck;
    private Player player;

    private void Awake()
    {
        _rigidbody = GetComponent<Rigidbody2D>();
        _audioSource = GetComponent<AudioSource>();
        _animator = GetComponent<Animator>();
        player = FindObjectOfType<Player>();
    }
    void Start()
    {
        // Direction is first set from the scale sign 0.2 s after start; until then _direction
        // keeps its serialized value.
        Invoke("Starting", 0.2f);
        _canAttack = true;
        _isDeath = false;
        SoundDemon(1);
        
    }
    void Update()
    {
        _isGrounded = Physics2D.OverlapCircle(groundCheck.position,_groundCheckRadius, _groundLayer);
        _isWall = Physics2D.OverlapCircle(wallCheck.position, _wallCheckRadius, _groundLayer);
        _backDetector = Physics2D.OverlapCircle(backCheck.position, _backRadius, _playerLayer);
        // checking the walk and and attack status
        if (_animator.GetCurrentAnimatorStateInfo(0).IsTag("Attack"))
        {
            // While an Attack-tagged state plays, the imp is held still; only DontFire clears
            // _isStop, after the cooldown.
            _isStop = true;
            _isAttacking = true;
        }

        if (_animator.GetCurrentAnimatorStateInfo(0).IsTag("Idle"))
            _isAttacking = false;
        // back detect
        if (_backDetector && !_isAttacking && !_isDeath)
            Flip();
        // attack if has player near
        if (_playerDetect && !_isDeath)
        {
            // Zeroing the direction keeps the imp from walking toward the player while in range;
            // it only turns to face them, and not mid-attack.
            _direction = Vector2.zero;
            if (!_isAttacking)
                LookAtPlayer(player.GetPlayerPosition());
        }
        else if (!_playerDetect && !_isAttacking)
            Starting();
        // checking fireimp position when is no attack
        if (_isWall || !_isGrounded) // turning when the enemy  is in wall or is start to fall
        {
            // Both branches flip the sprite and negate the x direction; because Flip also toggles
            // _facingRight, the flag ends where it started.
            _facingRight = !_facingRight;
            if (_facingRight)
            {
                Flip();
                _direction = new Vector2(_direction.x * -1, _direction.y);
            }
            else if (!_facingRight)
            {
                Flip();
                _direction = new Vector2(_direction.x * -1, _direction.y);
            }
        }
        // Vertical velocity is set to _direction.y, which is 0 for the left, right and zero
        // directions this class assigns.
        if (_isGrounded && !_isWall && !_isAttacking && !_isStop)
            _rigidbody.velocity = new Vector2(_direction.x * _speed, _direction.y); 
        if (_isStop || _isDeath)
            _rigidbody.velocity = new Vector2(_direction.x * 0, _direction.y);
    }

    private void LateUpdate()
    {
        // walk sate active
        if (_rigidbody.velocity.x <0 || _rigidbody.velocity.x >0)
            _animator.SetBool("Walk",true);
        else if (_rigidbody.velocity.x == 0)
            _animator.SetBool("Walk", false);

        // With _attackTime 1 and _coldDownTime 0.5, Attack turns on at 0.2 s and off at 1.2 s, and
        // _canAttack returns at 1.7 s, when a still-detected player starts the next cycle.
        if (_playerDetect && _canAttack)
        {
            _canAttack = false;
            _isAttacking = true;
            _isStop = true;
            StartCoroutine("FireAttack");
        }
        else if (!_playerDetect)
        {
            // Runs every frame while the player is out of sight: cancels a pending attack and
            // starts a cooldown that clears the attack and stop flags after _coldDownTime.
            StopCoroutine("FireAttack");
            StartCoroutine("DontFire");
            _animator.SetBool("Attack", false);
        }
        if(_isDeath)
        {
            _animator.SetBool("Attack", false);
            _animator.SetBool("Walk", false);
            _animator.SetBool("Stun", false);
        }
    }
    void Starting()
    {
        // A scale x of exactly 0 matches neither branch and leaves the direction and facing
        // unchanged.
        if (transform.localScale.x < 0)
        {
            _facingRight = false;
            _direction = Vector2.left;
        }
        else if(transform.localScale.x > 0)
        {
            _facingRight = true;
            _direction = Vector2.right;
        }
    }
    void Flip()// fliping the sprite
    {

        _facingRight = !_facingRight;
        // Only the sign of scale x is inverted, so its magnitude is kept; LookAtPlayer instead
        // snaps it to 1 or -1.
        float flip = transform.localScale.x;
        flip *= -1;
        transform.localScale = new Vector3(flip, transform.localScale.y, transform.localScale.z);
    }
    /// <summary>
    /// Forces scale x to exactly 1 or -1. _isFlipped means facing left and is read from the scale,
    /// so a start facing left or a Flip is taken into account.
    /// </summary>
    public void LookAtPlayer(Vector2 target)
    {
        float localScaleX = transform.localScale.x;
        _isFlipped = localScaleX < 0;

        if (transform.position.x < target.x && _isFlipped)
        {
            _isFlipped = false;
            localScaleX = 1;
        }
        else if (transform.position.x > target.x && !_isFlipped)
        {
            _isFlipped = true;
            localScaleX = -1;
        }
        transform.localScale = new Vector3(localScaleX, transform.localScale.y, transform.localScale.z);
    }
    public void SoundDemon(int code)
    {
        // Codes 1 to 4 pick the start, damage, attack and death clips; any other code plays
        // nothing. Each call replaces the clip and restarts playback.
        if(code == 1)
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

    }
    public void PlayerDetect()
    {
        _playerDetect = true;
    }
    public void PlayerOutSight()
    {
        _playerDetect = false;
    }
    public void Dying()
    {
        _isDeath = true;
    }
    /// <summary>
    /// Started from LateUpdate's detect branch; stopping it by name before it reaches DontFire
    /// cancels the rest of the cycle.
    /// </summary>
    IEnumerator FireAttack()
    {
        yield return new WaitForSeconds(0.2f);
        _animator.SetBool("Attack", true);
        yield return new WaitForSeconds(_attackTime);
        StartCoroutine("DontFire");
    }
    IEnumerator DontFire()
    {
        _animator.SetBool("Attack",false);
        yield return new WaitForSeconds(_coldDownTime);
        _isAttacking = false;
        _isStop = false;
        _canAttack = true;
    }
    IEnumerator Stunning()
    {
        _isStun = true;
        _animator.SetBool("Stun",true);
        yield return new WaitForSeconds(_timeStunnig);
        _animator.SetBool("Stun", false);
        yield return new WaitForSeconds(0.1f);
        _isStun = false;
    }
    /// <summary>
    /// Asks the Player found in Awake; FireImpHealth polls this each frame.
    /// </summary>
    public bool GetPlayerDying()
    {
        return player.GetIsDying();
    }
}
