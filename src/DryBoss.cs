/*
 * Runs the boss fight as a repeating cycle of three phases: tackles from the arena center into a
 * wall, chasing and striking the player, then repeated power casts from the center. Update checks
 * positions and counters each frame and starts the next coroutine by name. The coroutines wait,
 * then set the movement flags that FixedUpdate acts on, and LateUpdate copies the flags into the
 * Animator. Counters measured against randomized maxima decide when a phase ends. After the power
 * phase everything resets and the cycle restarts.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DryBoss : MonoBehaviour
{
    private Animator _animator;

    private SpriteRenderer _renderer;
    private Rigidbody2D _rigidbody;
    private AudioSource _audioSource;
    private bool _isGrounded;
    private bool _isWall;
    private bool _isAttacking;
    private bool _isPower;
    private bool _isTackle;
    private bool _isWalkingRight;
    private bool _isWalkingLeft;
    private bool _isWalkingCenter;
    private bool _isStunning;
    private bool _isDying;
    private bool _isFlipped;
    private bool _canMove; 
    private bool _isCenter;
    private bool _isRight;
    private bool _isLeft;
    private bool _facingRight;
    private bool _canAttack;
    [SerializeField] private bool _canStun;
    private bool _canMagic;
    private bool _isMakingMagic;
    private bool _isStun;

    /// <summary>
    /// The tackle and power phases go on while their counter is at most its maximum, so with a
    /// maximum of 2 the boss tackles, or casts, three times.
    /// </summary>
    private int _countTackle;
    private int _countAttack;
    private int _countPower;

    [SerializeField] private int _maxTackle;
    [SerializeField] private int _maxAttack;
    [SerializeField] private int _maxPower;
    [SerializeField] private float _timeTackle;
    [SerializeField] private float _timeAttack;
    [SerializeField] private float _timePower;
    [SerializeField] private float _timeWaiting;
    [SerializeField] private float _timeStunnig;
    [SerializeField] private float _attackRange;


    private Vector2 _direction;
    private Player player;


    [SerializeField] private float _powerRange;

    [SerializeField] private float _groundRadius;
    [SerializeField] private float _wallRadius;


    [SerializeField] private float _speed;

    [SerializeField] private LayerMask _groundLayer;
    [SerializeField] private LayerMask _playerLayer;

    [SerializeField] private Transform _groundPoint;
    [SerializeField] private Transform _wallPoint;
    [SerializeField] private Transform _centerPoint;
    [SerializeField] private Transform _rightPoint;
    [SerializeField] private Transform _leftPoint;

    public GameObject hitGround;

    public AudioClip audioAttack;
    public AudioClip audioHurt;
    public AudioClip audioDeath;
    public AudioClip audioPower;
    public AudioClip audioWalk;


    void Awake()
    {
        _renderer = GetComponent<SpriteRenderer>();
        _animator = GetComponent<Animator>();
        _rigidbody = GetComponent<Rigidbody2D>();
        _audioSource = GetComponent<AudioSource>();
        player = FindObjectOfType<Player>();
    }
    // Start is called before the first frame update
    void Start()
    {
        _isTackle = false;
        _isAttacking = false;
        _canMove = false;
        _canAttack = false;
        _canMagic = false;
        _isCenter = false;
        _isRight = false;
        _isLeft = false;
        _isPower = false;
        _isWalkingCenter = false;
        _isMakingMagic = false;

        _countTackle = 0;
        _countAttack = 0;
        _countPower = 0;

        // Integer Random.Range leaves out its upper bound, so each maximum is 2, 3 or 4. The float
        // ranges include both ends.
        _maxAttack = Random.Range(2, 5);
        _maxPower = Random.Range(2, 5);

        _maxTackle = Random.Range(2, 5);
        _timePower = Random.Range(0.85f, 2.55f);

        _timeWaiting = Random.Range(0.5f, 1f);

        // Tells the pause controller a boss fight has begun, then opens the first phase with a
        // walk to the center.
        FindObjectOfType<PauseGame>().BossFight();
        StartCoroutine("WalkCenter");
    }

    // Update is called once per frame
    void Update()
    {
        _isGrounded = Physics2D.OverlapCircle(_groundPoint.position, _groundRadius, _groundLayer);
        _isWall = Physics2D.OverlapCircle(_wallPoint.position, _wallRadius, _groundLayer);

        if (!_isAttacking && _canAttack && !_isDying)
        {
            LookAtPlayer(player.GetPlayerPosition());
        }

        // Arrival at the center during the tackle phase. The 0.1 tolerance is always met, because
        // MoveTowards stops exactly on the target x. Clearing _canMove halts FixedUpdate while
        // Tackling waits and picks a side.
        if (_countTackle <= _maxTackle && !_isCenter && _isWalkingCenter && Mathf.Abs(transform.position.x - _centerPoint.position.x) < 0.1f)
        {
            _isWalkingCenter = false;
            _isCenter = true;
            _isRight = false;
            _isLeft = false;
            _canMove = false;
            StartCoroutine("Tackling");
        }
        

        // A wall hit while tackles remain spawns the impact object, drops rocks and shakes the
        // camera, then walks back to center.
        if (_countTackle <= _maxTackle && !_isRight && _isWalkingRight && _isWall && _isTackle)
        {
            _isWalkingRight = false;
            _isCenter = false;
            _isRight = true;
            _isLeft = false;
            _canMove = false;

            Instantiate(hitGround, _wallPoint.position, Quaternion.Euler(0,0,-90f));
            FindObjectOfType<EnemyPoolingFalling>().FallingRocks();
            CineMachineScript.Instance.CameraShake(0.5f, 0.5f);
            StartCoroutine("WalkCenter");
            
        }
        

        if (_countTackle <= _maxTackle && !_isLeft && _isWalkingLeft && _isWall && _isTackle)
        {
            _isWalkingLeft = false;
            _isCenter = false;
            _isRight = false;
            _isLeft = true;
            _canMove = false;


            Instantiate(hitGround, _wallPoint.position, Quaternion.Euler(0, 0, -90f));
            FindObjectOfType<EnemyPoolingFalling>().FallingRocks();
            CineMachineScript.Instance.CameraShake(0.5f, 0.1f);
            StartCoroutine("WalkCenter");



        }
        // Once the tackle count passes its maximum, the wall hit ends the phase instead, with no
        // impact effects. AttackRoutine then enables the chase.
        if (_countTackle > _maxTackle && !_isLeft && _isWalkingLeft && _isWall && _isTackle)
        {
            _isTackle = false;
            _isWalkingLeft = false;
            _isCenter = false;
            _isRight = false;
            _isLeft = true;
            _canMove = false;

            StartCoroutine("AttackRoutine");
        }
        if (_countTackle > _maxTackle && !_isRight && _isWalkingRight && _isWall && _isTackle)
        {
            _isTackle = false;
            _isWalkingRight = false;
            _isCenter = false;
            _isRight = true;
            _isLeft = false;
            _canMove = false;

            StartCoroutine("AttackRoutine");
        }

        // Strikes when the player's x is within _attackRange. _isAttacking drives the Attack
        // animation and stops turning until AttackRoutine clears it.
        if (_countAttack <= _maxAttack &&  Mathf.Abs(transform.position.x - player.GetPlayerPosition().x) <= _attackRange && _canAttack)
        {
            _canAttack = false;
            _canMove = false;
            _isAttacking = true;

            StartCoroutine("AttackRoutine");
        }

        // After the last strike, AttackRoutine has set _canAttack and _canMove again. This branch
        // consumes both, resets the power counter and sends the boss to center.
        if (_countAttack > _maxAttack && _canAttack && _canMove && !_isAttacking)
        {
            _canAttack = false;
            _canMove = false;
            _isAttacking = false;
            _countPower = 0;

            StartCoroutine("WalkCenterMagic");
        }

        // The tackle arrival check can't also fire at this center arrival, because the tackle
        // counter is still above its maximum.
        if (_countPower <= _maxPower && _canMagic && _isWalkingCenter && Mathf.Abs(transform.position.x - _centerPoint.position.x) < 0.1f && !_isMakingMagic)
        {
            _isWalkingCenter = false;
            _canMagic = false;
            _canMove = false;
            _isCenter = true;
            _isMakingMagic = true;

            StartCoroutine("PowerRoutine");
        }

        // Reached when the final cast has set _canMagic again. Clearing _isCenter and setting
        // _isWalkingCenter while the boss already stands at the center lets the tackle arrival
        // check start Tackling on the next frame, which restarts the cycle.
        if (_countPower>_maxPower && _canMagic && _isMakingMagic)
        {
            _canMagic = false;
            _isCenter = false;
            _isMakingMagic = false;
            _countTackle = 0;
            _countAttack = 0;
            
            _maxAttack = Random.Range(2, 5);
            _maxPower = Random.Range(2, 5);

            _maxTackle = Random.Range(2, 5);
            _timePower = Random.Range(0.85f, 2.55f);

            // Later cycles wait 1 to 1.5 s before each walk to center, instead of 0.5 to 1 s.
            _timeWaiting = Random.Range(1.0f, 1.5f);




            _isWalkingCenter = true;
            
        }

    }

    /// <summary>
    /// Moves only along x and keeps the current y. MoveTowards caps each step at _speed times the
    /// fixed step: speed 5 with a 0.02 s step moves at most 0.1 units per tick.
    /// </summary>
    private void FixedUpdate()
    {
        if (!_isCenter && _canMove && _isWalkingCenter)
        {
            Vector2 centerPoint = new Vector2(_centerPoint.position.x, transform.position.y);
            Vector2 targetCenter = Vector2.MoveTowards(_rigidbody.position, centerPoint, _speed * Time.fixedDeltaTime);
            _rigidbody.MovePosition(targetCenter);
        }
        
        if (!_isRight && _canMove && _isWalkingRight)
        {
            Vector2 rightPoint = new Vector2(_rightPoint.position.x, transform.position.y);
            Vector2 targetRight = Vector2.MoveTowards(_rigidbody.position, rightPoint, _speed * Time.fixedDeltaTime);
            _rigidbody.MovePosition(targetRight);
        }
        
        if (!_isLeft && _canMove && _isWalkingLeft)
        {
            Vector2 LeftPoint = new Vector2(_leftPoint.position.x, transform.position.y);
            Vector2 targetleft = Vector2.MoveTowards(_rigidbody.position, LeftPoint, _speed * Time.fixedDeltaTime);
            _rigidbody.MovePosition(targetleft);
          
        }

        // Chase: closes in on the player's x until within _attackRange, where the strike check in
        // Update takes over.
        if (_canAttack && _canMove && Mathf.Abs(transform.position.x - player.transform.position.x) > _attackRange)
        {
            Vector2 playerPosition = new Vector2(player.transform.position.x, transform.position.y);
            Vector2 targetPlayer = Vector2.MoveTowards(_rigidbody.position, playerPosition, _speed * Time.fixedDeltaTime);
            _rigidbody.MovePosition(targetPlayer);
        }
    }

    private void LateUpdate()
    {
        _animator.SetBool("Walk", _canMove);
        _animator.SetBool("Attack", _isAttacking);
        _animator.SetBool("Stun", _isStun);
        _animator.SetBool("Power", _isPower);
    }

    /// <summary>
    /// Negates scale x and toggles _facingRight. It doesn't change _isFlipped, which LookAtPlayer
    /// relies on.
    /// </summary>
    public void Flip()
    {
        float x = transform.localScale.x;
        _facingRight = !_facingRight;
        x *= -1f;
        transform.localScale = new Vector3(x, transform.localScale.y, transform.localScale.z);
    }


    private void Dying()
    {
        _isDying = true;
    }

    /// <summary>
    /// _isFlipped records whether scale x is mirrored for a target on the left, so x is negated
    /// only when the target changes side. Repeated calls each frame therefore don't jitter, and a
    /// target at the same x changes nothing.
    /// </summary>
    public void LookAtPlayer(Vector2 target)
    {
        float x = transform.localScale.x;

        if (transform.position.x < target.x && _isFlipped)
        {
            _isFlipped = false;
            x *= -1f;
        }
        else if (transform.position.x > target.x && !_isFlipped)
        {
            _isFlipped = true;
            x *= -1f;
        }

        transform.localScale = new Vector3(x, transform.localScale.y, transform.localScale.z);
    }

    /// <summary>
    /// Plays one clip chosen by code: 1 attack, 3 power, 4 hurt, 5 death, 6 walk. DryBossHealth
    /// sends 4 and 5 by message.
    /// </summary>
    public void SoundDemon(int code)
    {
        if (code == 1)
        {
            _audioSource.clip = audioAttack;
            _audioSource.Play();
        }
        if (code == 3)
        {
            _audioSource.clip = audioPower;
            _audioSource.Play();
        }
        if (code == 4)
        {
            _audioSource.clip = audioHurt;
            _audioSource.Play();
        }
        if (code == 5)
        {
            _audioSource.clip = audioDeath;
            _audioSource.Play();
        }
        if (code == 6)
        {
            _audioSource.clip = audioWalk;
            _audioSource.Play();
        }
    }

    /// <summary>
    /// Named by the "Stunning" message DryBossAttack sends when a strike lands on the player's
    /// shield. With _canStun, the sprite flashes cyan twice over 0.3 s. _isStun then holds for
    /// _timeStunnig plus 0.1 s to drive the Stun animation.
    /// </summary>
    private IEnumerator Stunning()
    {
        _isStun = true;
        SoundDemon(7);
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
        yield return new WaitForSeconds(_timeStunnig);
        yield return new WaitForSeconds(0.1f);
        _isStun = false;

    }

    private IEnumerator WalkCenter()
    {
        yield return new WaitForSeconds(_timeWaiting);

        _canMove = true;
        LookAtPlayer(_centerPoint.position);
        _isWalkingCenter = true;

        StopCoroutine("WalkCenter");
    }

    private IEnumerator WalkRight()
    {
        yield return new WaitForSeconds(_timeTackle);

        _canMove = true;
        LookAtPlayer(_rightPoint.position);
        _isWalkingRight = true;

        StopCoroutine("WalkRight");
    }

    private IEnumerator WalkLeft()
    {
        yield return new WaitForSeconds(_timeTackle);

        _canMove = true;
        LookAtPlayer(_leftPoint.position);
        _isWalkingLeft = true;

        StopCoroutine("WalkLeft");
    }

    /// <summary>
    /// After _timeTackle, runs toward the wall on the player's side. The tackle is counted before
    /// the run, so the wall check already sees the new count.
    /// </summary>
    private IEnumerator Tackling()
    {
        yield return new WaitForSeconds(_timeTackle);

        if (transform.position.x < player.transform.position.x)
        {
            StartCoroutine("WalkRight");
        }

        if (transform.position.x > player.transform.position.x)
        {
            StartCoroutine("WalkLeft");
        }
        
        
        _countTackle++;
        _isTackle = true;
        StopCoroutine("Tackling");
    }

    /// <summary>
    /// Clears _isAttacking after 0.517 s, then rests for _timeAttack before allowing the chase
    /// again and counting. The call that ends the tackle phase is counted too.
    /// </summary>
    private IEnumerator AttackRoutine()
    {
        yield return new WaitForSeconds(0.517f);
        _isAttacking = false;
        yield return new WaitForSeconds(_timeAttack);

        _canAttack = true;
        _canMove = true;

        _countAttack++;

        StopCoroutine("AttackRoutine");
    }

    /// <summary>
    /// Works like WalkCenter but after a fixed 0.1 s, and arms _canMagic for the power-phase
    /// arrival check.
    /// </summary>
    private IEnumerator WalkCenterMagic()
    {
        yield return new WaitForSeconds(0.1f);

        _canMove = true;
        LookAtPlayer(_centerPoint.position);
        _isWalkingCenter = true;
        _canMagic = true;

        StopCoroutine("WalkCenterMagic");
    }

    /// <summary>
    /// Counts the cast, then casts toward the player's side. PowerRight and PowerLeft restart this
    /// routine while casts remain, which makes up the power loop.
    /// </summary>
    private IEnumerator PowerRoutine()
    {
        yield return new WaitForSeconds(_timeTackle);

        if (transform.position.x < player.transform.position.x && _countPower <= _maxPower)
        {
            _countPower++;
            LookAtPlayer(_rightPoint.position);
            StartCoroutine("PowerRight");
        }

        if (transform.position.x > player.transform.position.x && _countPower <= _maxPower)
        {
            _countPower++;
            LookAtPlayer(_leftPoint.position);
            StartCoroutine("PowerLeft");
        }

        StopCoroutine("PowerRoutine");
    }

    /// <summary>
    /// Holds _isPower for _timePower, then sets _canMagic again. After the final cast, that flag is
    /// what lets Update end the phase.
    /// </summary>
    private IEnumerator PowerRight()
    {
        _isPower = true;
        yield return new WaitForSeconds(_timePower);
        _isPower = false;
        _canMagic = true;
        if (_countPower <= _maxPower)
        {
            StartCoroutine("PowerRoutine");
        }

        StopCoroutine("PowerRight");
    }

    private IEnumerator PowerLeft()
    {
        _isPower = true;
        yield return new WaitForSeconds(_timePower);
        _isPower = false;
        _canMagic = true;
        if (_countPower <= _maxPower)
        {
            StartCoroutine("PowerRoutine");
        }

        StopCoroutine("PowerLeft");
    }

    public bool GetPlayerDying()
    {
       return player.GetIsDying();
    }


}
