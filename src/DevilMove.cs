using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Patrols between ledges and walls, walks toward the player once detected, claws on first sight
/// and runs a light, strong, light attack sequence in range.
/// </summary>
public class DevilMove : MonoBehaviour
{
    #region Variables

    // To know the layer masks of the player and the ground
    [SerializeField] private LayerMask _groundMask;
    [SerializeField] private LayerMask _playerMask;


    // To know the point of the checkers to detect the floor and the wall in front
    public Transform floorPoint;
    public Transform wallPoint;
    public Transform attackPoint;
    public Transform backPoint;




    // Variables to set up speed to make the enemie move
    [SerializeField] private Vector2 _direction;
    [SerializeField] private float _speed;
    [SerializeField] private float _wallRadius;
    [SerializeField] private float _floorRadius;
    [SerializeField] private float _attackRange;
    [SerializeField] private float _backRadius;
    [SerializeField] private float _timeAttacking;
    [SerializeField] private float _timeAttackingStrong;
    [SerializeField] private float _coolDown;
    [SerializeField] private float _timeClawing;
    [SerializeField] private float _timeStunning;
    [SerializeField] private bool _canStun;




    // Conditions to know when the player arrives to the wall and between other things
    private float _localScaleX;
    private bool _isGrounded;
    private bool _isWall;
    private bool _isHurt;
    private bool _isDying;
    private bool _canDeath;
    private bool _canAttack;
    private bool _isAttacking;
    private bool _canClaw;
    private bool _isClawing;
    private bool _isFlipped;
    private bool _canAttackStrong;
    private bool _isAttackingStrong;
    private bool _canWalk;
    private bool _isWalking;
    private bool _playerDetect;
    private bool _facingRight;
    private bool _attackDetect;
    private bool _inShadow;
    private bool _backDetection;


    // Variables to know the components of the sprite, rigidbody and the animator
    private Animator _animator;
    private Rigidbody2D _rigidbody;
    private SpriteRenderer _renderer;
    private AudioSource _audioSource;
    private Player player;
    #endregion




    #region Methods



    private void Awake()
    {
        // Gets the components and store them on the variables
        _animator = GetComponent<Animator>();
        _renderer = GetComponent<SpriteRenderer>();
        _rigidbody = GetComponent<Rigidbody2D>();
        _audioSource = GetComponent<AudioSource>();
        player = FindObjectOfType<Player>();
    }


    void Start()
    {

        // Starts the enemies being false, because it hasnt touched the ground or the wall
        _isGrounded = false;
        _isWall = false;


        // When start is not in hurt or dead state
        _isDying = false;
        _isHurt = false;
        _canDeath = false;


        // Start doesnt attack by default, but can claw when the player is detected
        _canAttack = false;
        _canClaw = true;

        _canAttackStrong = false;

        _canWalk = true;
        _isAttacking = false;
        _isClawing = false;
        _isFlipped = false;
        _isAttackingStrong = false;
        _isWalking = false;
        _playerDetect = false;
        _attackDetect = false;
        _inShadow = false;
        _backDetection = false;
    }


    void Update()
    {

        // Detects if the enemy is standing on the floor by using a radius below the enemy collider
        _isGrounded = Physics2D.OverlapCircle(floorPoint.position, _floorRadius, _groundMask.value);
        _isWall = Physics2D.OverlapCircle(wallPoint.position, _wallRadius, _groundMask.value);
        _attackDetect = Physics2D.OverlapCircle(attackPoint.position, _attackRange, _playerMask.value);
        _backDetection = Physics2D.OverlapCircle(backPoint.position, _backRadius, _playerMask.value);


        // When the enemy has ground under it that means its grounded, and have not collided with the wall 
        // it follows the path and continues to walk. If hurted or dying then doesnt move,
        // when it reaches the end of the ground or a wall it turns around, it patrols if the player dont appear
        // else its going to look at the player and walk towards him.
        if (_isGrounded == false || _isWall == true)
        {
            if (_isDying == false && _isHurt == false && _isAttacking == false && _isAttackingStrong == false && _isClawing == false)
            {
                Flip();
            }
        }
        else if (_isDying == false && _isHurt == false && _isAttacking == false && _isAttackingStrong == false && _isClawing == false
            && _playerDetect == false && _isGrounded == true && _isWall == false && _canWalk == true)
        {
            // Patrol speed scales the whole _direction vector, so a nonzero Y in the inspector
            // also moves it vertically.
            _rigidbody.velocity = new Vector2(_direction.x * _speed, _direction.y * _speed);
            _isWalking = true;

            // A scale of 1 means facing left, matching the goblin's flipped state.
            if (_direction.x < 0)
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

        else if (_isDying == false && _isHurt == false && _isAttacking == false && _isAttackingStrong == false && _isClawing == false && _playerDetect == true
            && _isGrounded == true && _isWall == false && _canWalk == true)
        {
            _isWalking = true;

            LookAtPlayer(player.GetPlayerPosition());
            Vector2 target = new Vector2(player.GetPlayerPosition().x, _rigidbody.position.y);
            // Steps by the frame time, since this runs in Update, at least one physics step since
            // MovePosition lands at the next one, so the chase speed follows _speed at any frame rate.
            Vector2 movement = Vector2.MoveTowards(_rigidbody.position, target, _speed * Mathf.Max(Time.deltaTime, Time.fixedDeltaTime));
            _rigidbody.MovePosition(movement);
        }


        // A player behind the devil makes it turn around, even during a claw.
        if (_backDetection == true && _isDying == false && _isHurt == false && _isAttacking == false && _isAttackingStrong == false)
        {
            Flip();
        }




        // When the enemy is not dying nor hurt, the player is in attack range and the enemy has ground below it
        // the enemy can attack; _canWalk stays false until a running attack sequence has ended
        if (_isDying == false && _isHurt == false && _attackDetect == true && _isClawing == false && _isGrounded == true && _isWall == false && _canAttack == false && _canWalk == true)
        {
            _rigidbody.velocity = Vector2.zero;
            _canAttack = true;
            _isWalking = false;
            StartCoroutine("AttackRoutine");
        }
    }



    void LateUpdate()
    {
        // Animator parameters are copied once per frame after all state changes in Update and in
        // the coroutines.
        _animator.SetBool("Attack", _isAttacking);
        _animator.SetBool("AttackStrong", _isAttackingStrong);
        _animator.SetBool("Walk", _isWalking);
        _animator.SetBool("Claw", _isClawing);
        _animator.SetBool("Hurt", _isHurt);

        // _canDeath makes the Death trigger fire once even though _isDying stays true.
        if (_isDying == true && _canDeath == true)
        {
            _canDeath = false;
            _animator.SetTrigger("Death");
        }
    }


    public void Dying()
    {
        _isDying = true;
        _canDeath = true;
    }


    public void Hurting()
    {
        _isHurt = true;
    }


    public void DeaHurting()
    {
        _isHurt = false;
    }


    public void Blinding()
    {
        _inShadow = true;
        // Hiding in shadow clears _canAttack, so a pending claw cooldown no longer delays the next
        // attack; a running attack sequence still ends first.
        _canAttack = false;
    }


    public void Sighting()
    {
        _inShadow = false;
    }


    public void PlayerDetect()
    {
        _playerDetect = true;

        // The claw plays once per detection; leaving sight or ending an attack allows it again.
        if (_canClaw == true)
        {
            _canClaw = false;
            StartCoroutine("Clawing");
        }
    }


    public void PlayerOutSight()
    {
        _playerDetect = false;
        _canClaw = true;
    }


    public void LookAtPlayer(Vector2 target)
    {
        float localScaleX = transform.localScale.x;
        // A scale of 1 faces left, whether patrol, Flip or this method set it.
        _isFlipped = localScaleX > 0;

        if (transform.position.x < target.x && _isFlipped)
        {
            _isFlipped = false;
            // Scale is negated instead of set, so it stays in step with Flip, which also negates
            // it.
            localScaleX *= -1;
        }
        else if (transform.position.x > target.x && !_isFlipped)
        {
            _isFlipped = true;
            localScaleX *= -1;
        }

        transform.localScale = new Vector3(localScaleX, transform.localScale.y, transform.localScale.z);
    }



    private void Flip()
    {
        // Reverses both the sprite and the patrol direction, so they stay matched.
        if (_isAttacking == false)
        {
            _facingRight = !_facingRight;

            _localScaleX = transform.localScale.x;
            _localScaleX = _localScaleX * -1;
            _direction.x = _direction.x * -1;
            transform.localScale = new Vector3(_localScaleX, transform.localScale.y, transform.localScale.z);
        }
    }



    private IEnumerator AttackRoutine()
    {
        _isAttacking = true;
        _canWalk = false;
        yield return new WaitForSeconds(_timeAttacking);
        _isAttackingStrong = true;
        yield return new WaitForSeconds(_timeAttackingStrong);
        _isAttackingStrong = false;
        yield return new WaitForSeconds(_timeAttacking);
        _isAttacking = false;
        yield return new WaitForSeconds(_coolDown);
        _canAttack = false;
        _canWalk = true;
        _canClaw = true;
    }



    private IEnumerator Clawing()
    {
        _isClawing = true;
        _canAttack = true;
        yield return new WaitForSeconds(_timeClawing);
        _isClawing = false;
        // Half the attack cooldown, during which _canAttack still blocks an attack.
        yield return new WaitForSeconds(_coolDown / 2);
        _canAttack = false;
    }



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



    public bool GetPlayerDying()
    {
        return player.GetIsDying();
    }
    #endregion
}
