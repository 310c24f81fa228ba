/*
 * Drives a boss through a repeating cycle run by flags checked in Update. The boss walks the floor
 * between walls, and after enough idle rounds it walks to a ground centre and climbs. At the top
 * it strafes left and right dropping fire and acid, then returns to the air centre and lands with
 * a ground slam. Update reads the flag combination and starts timed coroutines, and each coroutine
 * flips flags after its wait so a later Update branch fires. FixedUpdate turns _direction and
 * _speed into velocity, samples ground and wall contact, and forces a turnaround at the outer x
 * limits.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DragonBossMove : MonoBehaviour
{
    private bool _isFlipped;
    private bool _isGrounded;
    private bool _isWall;
    private bool _facingRight;
    private bool _canMove;
    private bool _canFly;
    private bool _isMoving;
    private bool _isTop;
    private bool _isDown;
    private bool _isLeft;
    private bool _isRight;
    private bool _isCenter;
    private bool _isAttacking;
    private bool _isGettingBack;
    private bool _isStun;
    private bool _isDying;

    /// <summary>
    /// Only gates the cyan flashes in Stunning; the stun wait itself runs either way.
    /// </summary>
    [SerializeField] private bool _canStun;

    /// <summary>
    /// _countIdle counts finished floor patrols and _countAttack finished strafe passes; once
    /// either exceeds its random maximum the boss heads for a centre point.
    /// </summary>
    private int _countIdle;
    private int _countAttack;
    private int _maxIdle;
    private int _maxAttack;
    private int _firstDirection;

    // Time Delay
    private float _timeStock;
    private float _speedStock;

    [SerializeField] private float _groundRadius;
    [SerializeField] private float _wallRadius;
    [SerializeField] private float _speed;
    [SerializeField] private float _timeIdle;
    [SerializeField] private float _timeAttacking;
    [SerializeField] private float _timeStunnig;

    [SerializeField] private Vector2 _direction;
    /// <summary>
    /// point1.x and point2.x are the left and right limits used both for strafe turnarounds and for
    /// the forced return in FixedUpdate; point3 gives the climb height (y) and the air centre (x),
    /// point4.x the ground centre.
    /// </summary>
    [SerializeField] private Vector2 point1;
    [SerializeField] private Vector2 point2;
    [SerializeField] private Vector2 point3;
    [SerializeField] private Vector2 point4;

    [SerializeField] private LayerMask _groundLayer;

    private Animator _animator;
    private AudioSource _audioSource;
    private Rigidbody2D _rigidbody;
    private SpriteRenderer _renderer;

    // Spawning Enemy
    private GameObject enemy1;
    private GameObject enemy2;

    private Player player;
    public GameObject fireDrop;
    public GameObject acidDrop;
    public GameObject hitGround;
    public GameObject drydragon;
    public Transform groundPoint;
    public Transform wallPoint;
    public Transform fireDropLeftLeft;
    public Transform fireDropLeft;
    public Transform fireDropCenter;
    public Transform fireDropRight;
    public Transform fireDropRightRight;
    public Transform spawnPosition1;
    public Transform spawnPosition2;

    // Sound
    public AudioClip audioAttack;
    public AudioClip audioDamage;
    public AudioClip audioDeath;
    public AudioClip audioFlying;
    public AudioClip audioWalk;
    public AudioClip audioLanding;
    public AudioClip audioStun;

    private void Awake()
    {
        _animator = GetComponent<Animator>();
        _audioSource = GetComponent<AudioSource>();
        _rigidbody = GetComponent<Rigidbody2D>();
        _renderer = GetComponent<SpriteRenderer>();

        player = FindObjectOfType<Player>();
    }

    private void Start()
    {
        _countIdle = 0;
        _canMove = true;
        _canFly = false;
        _isAttacking = false;
        _isMoving = false;
        _isTop = false;
        _isDown = true;
        _isLeft = false;
        _isRight = false;
        _isCenter = false;
        _isGettingBack = false;
        _isDying = false;

        // _timeStock keeps the inspector idle delay so the top and centre branches can restore
        // _timeIdle after patrols and strafes have counted it down.
        _timeStock = _timeIdle;
        _speedStock = _speed;
        // Random.Range with floats includes both ends; with ints, as below, the upper bound is
        // excluded, so _firstDirection is 1 or 2, _maxAttack 2 to 4 and _maxIdle 2 to 3.
        _timeAttacking = Random.Range(1.034f, 2.585f);
        _firstDirection = Random.Range(1, 3);

        // The sign of x scale set here is what later coroutines read to pick a horizontal
        // direction, so scale and _direction must agree.
        if (_firstDirection == 2)
        {
            _rigidbody.transform.localScale = new Vector3(-1f, _rigidbody.transform.localScale.y, _rigidbody.transform.localScale.z);
            _direction = Vector2.left;
        }
        else if (_firstDirection == 1)
        {
            _rigidbody.transform.localScale = new Vector3(1f, _rigidbody.transform.localScale.y, _rigidbody.transform.localScale.z);
            _direction = Vector2.right;
        }

        _maxAttack = Random.Range(2, 5);
        _maxIdle = Random.Range(2, 4);
    }

    private void Update()
    {
        // Patrol and ToFirePoint decrement _timeIdle with no floor, so it is clamped here; with a
        // stock of 3 the waits run 3, 2, 1, then 0 seconds.
        if (_timeIdle <= 0)
        {
            _timeIdle = 0f;
        }

        // Wall hit while walking on the floor: walking stops at once, which keeps this branch from
        // firing again, and Flipping turns the boss one second later. The shake parameters differ
        // by facing, a hitGround effect rotated -90 degrees about z spawns at wallPoint, and
        // EnemyPoolingFalling drops rocks.
        if (_isWall && _isDown && _canMove && !_isDying)
        {
            _canMove = false;
            SoundDemon(6);
            StartCoroutine("Flipping");


            if (_rigidbody.transform.localScale.x < 0)
            {
                CineMachineScript.Instance.CameraShake(0.5f, 0.1f);
            }
            if (_rigidbody.transform.localScale.x > 0)
            {
                CineMachineScript.Instance.CameraShake(0.5f, 0.5f);
            }

            Instantiate(hitGround, wallPoint.position, Quaternion.Euler(0, 0, -90));
            FindObjectOfType<EnemyPoolingFalling>().FallingRocks();
        }


        // While stopped on the floor with idle rounds left, Patrol is started again each frame
        // until one finishes and sets _canMove. After a landing this branch resumes the floor
        // cycle because _countIdle was reset to 0.
        if (_countIdle <= _maxIdle && !_isWall && !_canMove && !_isTop && _isDown && !_isDying)
        {
            StartCoroutine("Patrol");
        }

        // With idle rounds used up, GoingMiddle restarts walking along the current facing; if that
        // points away from point4, the boss reaches a wall and turns before getting there.
        if (_countIdle > _maxIdle && !_isWall && !_canMove && !_isCenter && !_isTop && _isDown && !_isDying)
        {
            StartCoroutine("GoingMiddle");
        }

        // Within 0.1 units of the ground centre, walking stops and Flying lifts the boss straight
        // up after the idle delay.
        if (_countIdle > _maxIdle && Mathf.Abs(transform.position.x - point4.x) <= 0.1f && !_isWall && _canMove && !_isCenter && _isDown && !_isDying)
        {
            _canMove = false;
            _isCenter = true;
            StartCoroutine("Flying");
        }

        // Reaching point3's height marks the boss as airborne at the top, restores the idle delay,
        // and starts the fire rain together with ToFirePoint, which sends it sideways.
        if (Mathf.Abs(transform.position.y - point3.y) <= 0.1f && !_isWall && _canFly && !_isTop && !_canMove && _isCenter && _isDown && !_isDying)
        {
            _canFly = false;
            _isTop = true;
            _isDown = false;
            _timeIdle = _timeStock;
            StartCoroutine("FireDropping");
            StartCoroutine("ToFirePoint");
        }

        // Strafe turnaround at the left limit: _isLeft blocks a second trigger while still inside
        // the 0.2 band, Flip faces back, and with both move flags off Attacking holds the boss
        // still for _timeAttacking. The right-limit branch below mirrors this.
        if (_countAttack <= _maxAttack && Mathf.Abs(transform.position.x - point1.x) < 0.2f && _isTop && _canFly && !_canMove && !_isLeft && !_isDown && !_isDying)
        {
            _canFly = false;
            _isCenter = false;
            _isLeft = true;
            _isRight = false;

            Flip();
            StartCoroutine("Attacking");
        }

        if (_countAttack <= _maxAttack && Mathf.Abs(transform.position.x - point2.x) < 0.2f && _isTop && _canFly && !_canMove && !_isRight && !_isDown && !_isDying)
        {
            _canFly = false;
            _isCenter = false;
            _isRight = true;
            _isLeft = false;

            Flip();
            StartCoroutine("Attacking");
        }

        // Once strafes exceed _maxAttack and the boss hovers, GoinMiddleAir resumes horizontal
        // flight along its facing toward the air centre.
        if (_countAttack > _maxAttack && _isTop && !_canFly && !_canMove && !_isDown && !_isDying)
        {
            StartCoroutine("GoinMiddleAir");
        }

        // Over the air centre, the counters reset for the next cycle, a second fire rain drops,
        // and Grounding sends the boss down.
        if (_countAttack > _maxAttack && _isTop && Mathf.Abs(transform.position.x - point3.x) <= 0.2f && _canFly && !_canMove && !_isCenter && !_isDown && !_isDying)
        {
            _isCenter = true;
            _canFly = false;
            _countIdle = 0;
            _countAttack = 0;
            _timeIdle = _timeStock;
            StartCoroutine("FireDropping");
            StartCoroutine("Grounding");
        }

        // Touchdown after Grounding: flags return to the floor state, walking direction follows
        // facing, MagicCreate is sent up the hierarchy with 3, attack time and round limits are
        // re-rolled, and a slam effect and shake play. With _canMove still false, the Patrol
        // branch takes over on the next frame.
        if (_isGrounded && !_isWall && _canFly && _isTop && !_canMove && _isCenter && !_isDown && !_isDying)
        {
            _canFly = false;
            _canMove = false;
            _isTop = false;
            _isDown = true;
            _isCenter = false;
            _isGettingBack = false;
            SoundDemon(6);

            if (transform.localScale.x < 0)
            {
                _direction = Vector2.left;
            }

            if (transform.localScale.x > 0)
            {
                _direction = Vector2.right;
            }

            gameObject.SendMessageUpwards("MagicCreate", 3);

            _timeAttacking = Random.Range(1.034f, 2.585f);

            _maxAttack = Random.Range(2, 5);
            _maxIdle = Random.Range(2, 4);

            Instantiate(hitGround, groundPoint.position, Quaternion.identity);
            CineMachineScript.Instance.CameraShake(0.5f, 0.5f);
        }
    }

    private void FixedUpdate()
    {
        // Velocity is _direction times _speed whenever walking or flying and zero otherwise; while
        // dying neither write happens, so velocity is left to physics.
        if (_canMove || _canFly)
        {
            if (!_isDying)
            {
                _rigidbody.velocity = new Vector2(_direction.x * _speed, _direction.y * _speed);
            }
        }

        if (!_canMove && !_canFly)
        {
            if (!_isDying)
            {
                _rigidbody.velocity = Vector2.zero;
            }
        }
        // Both probes use the same layer mask, so a wall is any ground-layer collider within
        // _wallRadius of wallPoint.
        _isGrounded = Physics2D.OverlapCircle(groundPoint.position, _groundRadius, _groundLayer);
        _isWall = Physics2D.OverlapCircle(wallPoint.position, _wallRadius, _groundLayer);

        // Passing within 0.05 of an outer limit snaps x back onto it, halts, flips and starts
        // GettingBack. _isGettingBack keeps this from repeating until a landing clears it, and
        // clearing _isDown keeps the floor branches off meanwhile.
        if (transform.position.x >= point2.x - 0.05f && !_isGettingBack && !_isDying)
        {
            _isGettingBack = true;
            _rigidbody.transform.position = new Vector2(point2.x, transform.position.y);
            _canFly = false;
            _canMove = false;
            _isCenter = false;
            _isDown = false;
            Flip();
            StartCoroutine("GettingBack");
        }

        if (transform.position.x <= point1.x + 0.05f && !_isGettingBack && !_isDying)
        {
            _isGettingBack = true;
            _rigidbody.transform.position = new Vector2(point1.x, transform.position.y);
            _canFly = false;
            _canMove = false;
            _isCenter = false;
            _isDown = false;
            Flip();
            StartCoroutine("GettingBack");
        }
    }

    private void LateUpdate()
    {
        // Fly follows ground contact, not _canFly, so it stays true while the boss hovers still at
        // the top.
        _animator.SetBool("Walk", _canMove);
        _animator.SetBool("Fly", !_isGrounded);
        _animator.SetBool("Attack", _isAttacking);
    }

    void Moving()
    {
        _canMove = true;
    }

    void Dying()
    {
        _isDying = true;
    }



    /// <summary>
    /// Mirrors the sprite by negating x scale; _facingRight toggles alongside it.
    /// </summary>
    void Flip()
    {
        float localScaleX = transform.localScale.x;
        _facingRight = !_facingRight;
        localScaleX = localScaleX * -1f;
        transform.localScale = new Vector3(localScaleX, transform.localScale.y, transform.localScale.z);
    }

    /// <summary>
    /// The one-second delay lets the wall impact play out before the boss turns; reversing
    /// _direction then walks it the other way.
    /// </summary>
    IEnumerator Flipping()
    {
        yield return new WaitForSeconds(1f);

        Flip();
        _direction *= -1;
        StopCoroutine("Flipping");
    }

    /// <summary>
    /// Each finished patrol counts one idle round and shortens the next wait by a second before
    /// walking resumes. StopCoroutine by name also ends the other Patrol instances that Update
    /// queued during the wait.
    /// </summary>
    IEnumerator Patrol()
    {
        yield return new WaitForSeconds(_timeIdle);
        _countIdle++;
        _timeIdle--;
        _canMove = true;
        StopCoroutine("Patrol");
    }

    /// <summary>
    /// Flight counterpart of Patrol: same counting and shortening, but it enables flying instead of
    /// walking.
    /// </summary>
    IEnumerator PatrolInAir()
    {
        yield return new WaitForSeconds(_timeIdle);
        _countIdle++;
        _timeIdle--;
        _canFly = true;
        StopCoroutine("PatrolInAir");
    }

    IEnumerator GoingMiddle()
    {
        yield return new WaitForSeconds(_timeIdle);

        _canMove = true;
        StopCoroutine("GoingMiddle");
    }

    /// <summary>
    /// After the wait, clears the strafe side flags and flies along the current facing toward
    /// point3.
    /// </summary>
    IEnumerator GoinMiddleAir()
    {
        yield return new WaitForSeconds(_timeIdle);
        _canFly = true;
        _isLeft = false;
        _isRight = false;

        if (transform.localScale.x < 0)
        {
            _direction = Vector2.left;
        }

        if (transform.localScale.x > 0)
        {
            _direction = Vector2.right;
        }

        StopCoroutine("GoinMiddleAir");
    }

    /// <summary>
    /// Forced return from an outer limit: after the wait, pushing _countAttack past _maxAttack
    /// hands control to the centre-return branch in Update, and Drydragon tops up minions. Flip
    /// already ran, so the facing points back inward.
    /// </summary>
    IEnumerator GettingBack()
    {
        yield return new WaitForSeconds(_timeIdle);

        _canFly = true;
        _isLeft = false;
        _isRight = false;
        _countAttack = _maxAttack + 1;

        if (transform.localScale.x < 0)
        {
            _direction = Vector2.left;
        }

        if (transform.localScale.x > 0)
        {
            _direction = Vector2.right;
        }

        StartCoroutine("Drydragon");

        StopCoroutine("GettingBack");
    }

    /// <summary>
    /// Switches from walking to upward flight after the idle delay; Grounding below does the same
    /// downward.
    /// </summary>
    IEnumerator Flying()
    {
        yield return new WaitForSeconds(_timeIdle);

        _direction = Vector2.up;
        _canMove = false;
        _canFly = true;
        StopCoroutine("Flying");
    }

    IEnumerator Grounding()
    {
        yield return new WaitForSeconds(_timeIdle);

        _direction = Vector2.down;
        _canMove = false;
        _canFly = true;
        StopCoroutine("Grounding");
    }

    /// <summary>
    /// After the idle delay, climbs for 0.25 s, then turns sideways along the facing, drops acid
    /// and counts one strafe; the decrement shortens the next strafe's wait.
    /// </summary>
    IEnumerator ToFirePoint()
    {
        yield return new WaitForSeconds(_timeIdle);

        _canFly = true;
        _direction = Vector2.up;

        yield return new WaitForSeconds(0.25f);

        if (transform.localScale.x < 0)
        {
            _direction = Vector2.left;
        }

        if (transform.localScale.x > 0)
        {
            _direction = Vector2.right;
        }

        StartCoroutine("AcidDrop");
        _countAttack++;
        _timeIdle--;
        StopCoroutine("ToFirePoint");
    }

    /// <summary>
    /// _isAttacking drives the Attack animation for the random _timeAttacking, then the next strafe
    /// and a minion spawn begin.
    /// </summary>
    IEnumerator Attacking()
    {
        _isAttacking = true;
        yield return new WaitForSeconds(_timeAttacking);
        _isAttacking = false;
        StartCoroutine("ToFirePoint");

        StartCoroutine("Drydragon");

        StopCoroutine("Attacking");
    }

    /// <summary>
    /// Runs only when the prefab and all five drop points are set; twelve drops alternate across
    /// the points 0.2 s apart, about 2.2 s in all.
    /// </summary>
    IEnumerator FireDropping()
    {
        if (fireDrop != null && fireDropLeft != null && fireDropCenter != null && fireDropRight != null && fireDropLeftLeft != null && fireDropRightRight != null)
        {
            Instantiate(fireDrop, fireDropLeft.position, Quaternion.identity);
            yield return new WaitForSeconds(0.2f);

            Instantiate(fireDrop, fireDropCenter.position, Quaternion.identity);
            yield return new WaitForSeconds(0.2f);

            Instantiate(fireDrop, fireDropRight.position, Quaternion.identity);
            yield return new WaitForSeconds(0.2f);

            Instantiate(fireDrop, fireDropLeftLeft.position, Quaternion.identity);
            yield return new WaitForSeconds(0.2f);

            Instantiate(fireDrop, fireDropCenter.position, Quaternion.identity);
            yield return new WaitForSeconds(0.2f);

            Instantiate(fireDrop, fireDropRightRight.position, Quaternion.identity);
            yield return new WaitForSeconds(0.2f);

            Instantiate(fireDrop, fireDropLeft.position, Quaternion.identity);
            yield return new WaitForSeconds(0.2f);

            Instantiate(fireDrop, fireDropCenter.position, Quaternion.identity);
            yield return new WaitForSeconds(0.2f);

            Instantiate(fireDrop, fireDropRight.position, Quaternion.identity);
            yield return new WaitForSeconds(0.2f);

            Instantiate(fireDrop, fireDropLeftLeft.position, Quaternion.identity);
            yield return new WaitForSeconds(0.2f);

            Instantiate(fireDrop, fireDropCenter.position, Quaternion.identity);
            yield return new WaitForSeconds(0.2f);

            Instantiate(fireDrop, fireDropRightRight.position, Quaternion.identity);
        }
    }

    /// <summary>
    /// Four acid drops sweep from the far-right point to the left point, 0.2 s apart.
    /// </summary>
    IEnumerator AcidDrop()
    {
        if (acidDrop != null && fireDropLeft != null && fireDropCenter != null && fireDropRight != null && fireDropLeftLeft != null && fireDropRightRight != null)
        {
            Instantiate(acidDrop, fireDropRightRight.position, Quaternion.identity);
            yield return new WaitForSeconds(0.2f);

            Instantiate(acidDrop, fireDropRight.position, Quaternion.identity);
            yield return new WaitForSeconds(0.2f);

            Instantiate(acidDrop, fireDropCenter.position, Quaternion.identity);
            yield return new WaitForSeconds(0.2f);

            Instantiate(acidDrop, fireDropLeft.position, Quaternion.identity);

        }
    }

    /// <summary>
    /// Each slot is refilled only when its previous minion is gone, since Unity's null check is
    /// true for destroyed objects, so at most two minions from this boss exist at once.
    /// </summary>
    IEnumerator Drydragon()
    {
        if(drydragon != null)
        {
            if (enemy1 == null)
            {
                enemy1 = Instantiate(drydragon, spawnPosition1.position, Quaternion.identity);
                enemy1.SetActive(true);
            }

            yield return new WaitForSeconds(0.2f);

            if (enemy2 == null)
            {
                enemy2 = Instantiate(drydragon, spawnPosition2.position, Quaternion.identity);
                enemy2.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Marks the stun, plays sound code 7, flashes cyan twice when _canStun, then stays stunned for
    /// _timeStunnig plus 0.1 s.
    /// </summary>
    IEnumerator Stunning()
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

    /// <summary>
    /// Codes 1 to 7 map to the flying, damage, attack, death, walk, landing and stun clips; any
    /// other code plays nothing, and each call replaces the clip already playing.
    /// </summary>
    public void SoundDemon(int code)
    {
        if (code == 1)
        {
            _audioSource.clip = audioFlying;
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
            _audioSource.clip = audioWalk;
            _audioSource.Play();
        }

        if (code == 6)
        {
            _audioSource.clip = audioLanding;
            _audioSource.Play();
        }

        if(code == 7)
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
