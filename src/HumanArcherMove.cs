/*
 * Runs the archer's behaviour as flags driven by coroutines. Each frame Update samples a melee
 * detection circle, turns the archer toward the player and starts a melee or a ranged attack.
 * LateUpdate then copies the flags into the Animator. HumanArcherHealth sends Dying and Hurting,
 * and sight and shadow are toggled through Blinding, Sighting, PlayerDetect and PlayerOutSight.
 * _shooting works as a lock shared by both attack coroutines.
 */
using System.Collections;
using UnityEngine;

public class HumanArcherMove : MonoBehaviour
{
    private Animator _animator;
    private Rigidbody2D _rigidbody;
    private AudioSource _audioSource;
    private Player player;

    [SerializeField] private LayerMask _groundMask;
    [SerializeField] private LayerMask _playerMask;

    [SerializeField] private float _groundRadius;
    [SerializeField] private float _playerDetectRadius;
    [SerializeField] private float _timeAttack;
    [SerializeField] private float _timeStunning;
    [SerializeField] private float _timeMelee;
    [SerializeField] private float _coldDown;

    private bool _isFlipped;
    private bool _isAttacking;
    private bool _isMelee;
    private bool _isGrounded;
    private bool _playerDetect;
    private bool _isHurt;
    private bool _isDeath;
    private bool _inShadow;
    /// <summary>
    /// Start never sets this, so it begins false; only PlayerDetect sets it, and Blinding or
    /// PlayerOutSight clear it.
    /// </summary>
    private bool _canAttack;
    private bool _shooting;
    private bool _canDeath;
    private bool _canMelee;

    public Transform floorPoint;
    public Transform meleePoint;

    public AudioClip audioStart;
    public AudioClip audioDamage;
    public AudioClip audioAttack;
    public AudioClip audioDeath;
    public AudioClip audioStun;

    private void Awake()
    {
        _animator = GetComponent<Animator>();
        _rigidbody = GetComponent<Rigidbody2D>();
        _audioSource = GetComponent<AudioSource>();
        player = FindObjectOfType<Player>();
    }

    private void Start()
    {
        _isAttacking = false;
        _isMelee = false;
        _isHurt = false;
        _isDeath = false;
        _inShadow = false;
        _playerDetect = false;
        _shooting = false;
        _isGrounded = false;
        _canDeath = false;
        _canMelee = true;
    }

    private void Update()
    {
        _isGrounded = Physics2D.OverlapCircle(floorPoint.position, _groundRadius, _groundMask);
        _playerDetect = Physics2D.OverlapCircle(meleePoint.position, _playerDetectRadius, _playerMask);

        // Facing is frozen while attacking, hurt, dead or in shadow.
        if (!_isAttacking && !_isHurt && !_isDeath && !_inShadow)
            LookAtPlayer(player.GetPlayerPosition());

        // Melee ignores _shooting, so it can begin during a ranged attack or its cooldown;
        // _canMelee keeps it from restarting until its own cooldown ends.
        if (_playerDetect && !_isHurt && !_isDeath && _canMelee && !player.GetIsDying())
        {
            _canMelee = false;
            StartCoroutine("IsMeling");
        }

        // A ranged attack only starts when the player has been sighted, is outside melee range and
        // no attack or cooldown holds _shooting.
        if (_canAttack && !_isHurt && !_isDeath && !_isMelee && !_shooting && !_playerDetect && !player.GetIsDying())
        {
            _shooting = true;
            StartCoroutine("Attacking");
        }
    }

    private void LateUpdate()
    {
        _animator.SetBool("Attack", _isAttacking);
        _animator.SetBool("Hurt", _isHurt);
        _animator.SetBool("Melee", _isMelee);

        // _isDeath stays true, so _canDeath makes the Death trigger fire only once.
        if (_isDeath && !_canDeath)
        {
            _canDeath = true;
            _animator.SetTrigger("Death");
        }
    }

    public void Blinding()
    {
        _inShadow = true;
        _canAttack = false;
    }

    public void Sighting()
    {
        _inShadow = false;
    }

    public void PlayerDetect()
    {
        _canAttack = true;
    }

    public void PlayerOutSight()
    {
        _canAttack = false;
    }

    public void Dying()
    {
        _isDeath = true;
    }

    public void Hurting()
    {
        StartCoroutine("IsHurt");
    }

    public void LookAtPlayer(Vector2 target)
    {
        float localScale = transform.localScale.x;

        // _isFlipped records whether the x scale is negated, and the sign changes only when the
        // player crosses to the other side. With the archer at x 5, the player at x 2 and no flip,
        // a scale of 1 becomes -1. Equal x leaves the scale unchanged.
        if (transform.position.x < target.x && _isFlipped)
        {
            _isFlipped = false;
            localScale *= -1;
        }
        else if(transform.position.x > target.x && !_isFlipped)
        {
            _isFlipped = true;
            localScale *= -1;
        }

        transform.localScale = new Vector3(localScale, transform.localScale.y, transform.localScale.z);
    }

    private IEnumerator IsMeling()
    {
        // Clearing _isAttacking stops the ranged animation flag. Holding _shooting blocks new
        // ranged attacks through the melee and its cooldown.
        _isMelee = true;
        _isAttacking = false;
        _shooting = true;
        yield return new WaitForSeconds(_timeMelee);
        _isMelee = false;
        yield return new WaitForSeconds(_coldDown);
        _canMelee = true;
        _shooting = false;
    }

    private IEnumerator Attacking()
    {
        _isAttacking = true;
        yield return new WaitForSeconds(_timeAttack);
        _isAttacking = false;
        yield return new WaitForSeconds(_coldDown);
        _shooting = false;
    }

    private IEnumerator IsHurt()
    {
        // While this is set, Update does no facing and starts no melee or ranged attack;
        // coroutines already running continue.
        _isHurt = true;
        yield return new WaitForSeconds(_timeStunning);
        _isHurt = false;
    }

    public bool GetPlayerDying()
    {
        // HumanArcherHealth.Update reads this to schedule the archer's removal.
        return player.GetIsDying();
    }
}
