/*
 * Drives a 2D enemy that patrols, chases, attacks and defends against the player. Each frame
 * Update samples four overlap circles (ground, wall, attack zone, behind). From them it chases the
 * player along x, patrols at a set velocity, or turns around. Attack and defence windows run as
 * coroutines that toggle flags and cooldowns. Public methods let other objects set detection,
 * shadow, defence and death flags, and LateUpdate copies the flags to the Animator after Update
 * has changed them.
 */
using Cinemachine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class ShieldKnightMove : MonoBehaviour
{
    [SerializeField] private bool _canStun;
    /// <summary>
    /// Radii of the four overlap circles, movement speed, and durations in seconds for the defend,
    /// attack and stun windows plus the cooldown shared by attack and defence.
    /// </summary>
    [SerializeField] private float _groundRadius,_wallRadius,_attackRange,_backRadius,_speed,_timeDefending,_coolDown,_timeAttacking,_timeStunning;
    /// <summary>
    /// Patrol velocity is this vector times _speed; Flip negates its x so the patrol reverses when
    /// turning.
    /// </summary>
    [SerializeField] private Vector2 _direction;
    [SerializeField] private LayerMask _groundMask;
    [SerializeField] private LayerMask _playerMask;

    public Transform floorPoint;
    public Transform wallPoint;
    public Transform attackRange;
    public Transform backPoint;
    public AudioClip audioStart;
    public AudioClip audioDamage;
    public AudioClip audioAttack;
    public AudioClip audioDeath;
    public AudioClip audioStun;
    public AudioClip audioDefend;

    private Player player;
    private Rigidbody2D _rigidbody;
    private Animator _animator;
    private SpriteRenderer _renderer;
    private AudioSource _audioSource;
    private bool _isFlipped;
    private bool _canAttack, _canDefend;
    private bool _isAttacking;
    private bool _isDefending;
    private bool _isDying;
    private bool _isHurt;
    private bool _isGrounded;
    private bool _isWall;
    private bool _playerDetect;
    private bool _inShadow;
    private bool _facingRight;
    private bool _attackDetect;
    private bool _backDetection;
    private bool _canDeath;
    private bool _startDefending, _startAttacking;
    private float _localScaleX;
    private void Awake()
    {
        _animator = GetComponent<Animator>();
        _renderer = GetComponent<SpriteRenderer>();
        _rigidbody = GetComponent<Rigidbody2D>();
        _audioSource = GetComponent<AudioSource>();
        // Takes the first Player found in the scene; Update and LookAtPlayer read its position
        // every frame while chasing or defending.
        player = FindObjectOfType<Player>();
    }
    void Start()
    {
        _isFlipped = false;
        // Only attacking starts enabled; defending waits for EnemyDefending to set _canDefend.
        _canAttack = true;
        _canDefend = false;
        _canDeath = false;
        _isAttacking = false;
        _isDefending = false;
        _isDying = false;
        _isHurt = false;
        _isGrounded = false;
        _playerDetect = false;
        _inShadow = false;
        _facingRight = false;
        _backDetection = false;
        _startDefending = false;
        _startAttacking = false;
    }
    void Update()
    { 
        // Ground and wall probes share one mask, while the two player probes decide attacking and
        // turning when the player is behind.
        _isGrounded = Physics2D.OverlapCircle(floorPoint.position, _groundRadius, _groundMask);
        _isWall = Physics2D.OverlapCircle(wallPoint.position, _wallRadius, _groundMask);
        _attackDetect = Physics2D.OverlapCircle(attackRange.position, _attackRange,_playerMask);
        _backDetection = Physics2D.OverlapCircle(backPoint.position, _backRadius, _playerMask);
        // Chase only when the player is detected but still outside the attack circle, so the
        // knight stops at attack range.
        if (_isGrounded && !_isDying && !_isDefending && !_isAttacking && _playerDetect && !_attackDetect)
        {
            Vector2 target = new Vector2(player.transform.position.x, _rigidbody.position.y);
            // The step uses the larger of the frame and physics time steps; e.g. _speed 2 with
            // deltaTime 0.016 and fixedDeltaTime 0.02 moves 0.04 units toward the player's x, with
            // y unchanged.
            Vector2 newPosition = Vector2.MoveTowards(_rigidbody.position, target, _speed * Mathf.Max(Time.deltaTime, Time.fixedDeltaTime));
            _rigidbody.MovePosition(newPosition);
            LookAtPlayer(player.GetPlayerPosition());
        }

        // Turn around at a ledge, at a wall, or when the player is behind.
        if (!_isGrounded || (_isWall || _backDetection))
        {
            if (!_isDying && !_isAttacking)
            {
                Flip();
            }
        }
        else if (_isGrounded && (!_isDying && !_isDefending && !_isAttacking && !_playerDetect) && !_isWall)
        {
            // Patrol while the player is undetected: velocity comes from _direction, and the scale
            // is set from its sign, 1 for leftward and -1 for rightward, which LookAtPlayer relies
            // on.
            _rigidbody.velocity = new Vector2(_direction.x * _speed, _direction.y * _speed);
            if (_direction.x < 0 )
            {
                _localScaleX = 1;
                transform.localScale = new Vector3(_localScaleX, transform.localScale.y, transform.localScale.z);        
            }
            else if (_direction.x > 0)
            {
                _localScaleX = -1;
                transform.localScale = new Vector3(_localScaleX, transform.localScale.y, transform.localScale.z);
            }
        }
        // _canAttack blocks a new attack until StartAttacking's cooldown ends; being in shadow
        // also blocks attacking.
        if (_attackDetect && !_startAttacking && !_isDefending && !_inShadow && !_isDying && _canAttack)
        {
            _startAttacking = true;
            _canAttack = false;
            StartCoroutine("StartAttacking");
        }
        // Defence also clears _canAttack; Defending restores it and clears _startAttacking only
        // after its own cooldown.
        if (!_isDying && _canDefend && !_startDefending && !_isAttacking && !_inShadow)
        {
            _startDefending =true;
            _canAttack = false;
           StartCoroutine("Defending");
        }
       
        // While defending, the knight keeps turning to face the player without moving.
        if (_isDefending && !_inShadow && !_isAttacking)
        {
            LookAtPlayer(player.GetPlayerPosition());
        }
    }
    private void LateUpdate()
    {
        // Runs after Update so the Animator sees this frame's flags; _canDeath makes the Hurt
        // trigger fire only once.
        _animator.SetBool("Defend", _isDefending);
        _animator.SetBool("Attack", _isAttacking);
        if (_isDying && !_canDeath)
        {
            _canDeath = true;
            _animator.SetTrigger("Hurt");
        }
    }
    /// <summary>
    /// Defend window: _isDefending holds for _timeDefending seconds, then a cooldown passes before
    /// attacks resume; code 6 plays the defend clip.
    /// </summary>
    private IEnumerator Defending()
    {
        _isDefending = true;
        SoundDemon(6);
        yield return new WaitForSeconds(_timeDefending);
        _isDefending = false;
        _startDefending =false;
        yield return new WaitForSeconds(_coolDown);
        _canAttack = true;
        _startAttacking = false;
    }
    /// <summary>
    /// Only Defending clears _startAttacking, so a second attack waits for a defence cycle to
    /// finish.
    /// </summary>
    private IEnumerator StartAttacking()
    {
        _isAttacking = true;        
        yield return new WaitForSeconds(_timeAttacking);
        _isAttacking = false;
        
        yield return new WaitForSeconds(_coolDown);
        _canAttack = true;
    }
    /// <summary>
    /// The knight stays hurt through the blink plus _timeStunning. SendMessageUpwards with code 5
    /// reaches SoundDemon here and on parent objects. With _canStun the sprite blinks cyan twice
    /// over 0.3 seconds.
    /// </summary>
    private IEnumerator Stunning()
    {
        _isHurt = true;
        gameObject.SendMessageUpwards("SoundDemon", 5);
        if (_canStun)
        {
            _renderer.color = Color.cyan;
            yield return new WaitForSeconds(0.1f);
            _renderer.color = Color.white;
            yield return new WaitForSeconds(0.1f);
            _renderer.color = Color.cyan;
            yield return new WaitForSeconds(0.1f);
            _renderer.color = Color.white;
        }
        yield return new WaitForSeconds(_timeStunning);
        _isHurt = false;
    }
    /// <summary>
    /// These setters are called from other objects; each sets one flag that Update reads on its
    /// next run.
    /// </summary>
    public void Blinding()
    {
        _inShadow = true;
    }
    public void Sighting()
    {
        _inShadow = false;
    }
    public void PlayerDetect()
    {
        _playerDetect = true;
    }
    public void PlayerOutSight()
    {
        _playerDetect = false;
    }
    public void EnemyDefending()
    {
        _canDefend = true;
    }
    public void EnemyOnAttack()
    {
        _canDefend = false;
    }
    public void Dying()
    {
        _isDying = true;
    }
    /// <summary>
    /// _isFlipped is read from the scale (1 faces left), so patrol and Flip keep it in step. The
    /// scale is negated only when the player is on the other side.
    /// </summary>
    public void LookAtPlayer(Vector2 target)
    {
        float flip = transform.localScale.x;
        _isFlipped = flip > 0;
        if (transform.position.x < target.x && _isFlipped)
        {
            _isFlipped = false;
            flip *= -1;
        }
        else if (transform.position.x > target.x && !_isFlipped)
        {
            _isFlipped = true;
            flip *=-1;
        }
        transform.localScale = new Vector3(flip, transform.localScale.y, transform.localScale.z);
    }
    /// <summary>
    /// Codes 1 to 6 select the start, damage, attack, death, stun and defend clips; any other code
    /// plays nothing. All clips share one AudioSource, so a new sound replaces the one playing.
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
        if (code == 6)
        {
            _audioSource.clip = audioDefend;
            _audioSource.Play();
        }
    }
    /// <summary>
    /// Does nothing mid-attack. Negating both the scale and _direction.x keeps facing and patrol
    /// direction matched.
    /// </summary>
    private void Flip()
    {
        if (!_isAttacking)
        {
            _facingRight = !_facingRight;
            _localScaleX = transform.localScale.x;
            _localScaleX *= -1f;
            _direction.x *= -1;
            transform.localScale = new Vector3(_localScaleX, transform.localScale.y, transform.localScale.z);
        }
    }
    /// <summary>
    /// Passes the Player's dying state on to callers.
    /// </summary>
    public bool GetPlayerDying()
    {
        return player.GetIsDying();
    }
}
