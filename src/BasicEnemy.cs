/*
 * Patrols left and right at a fixed speed, turning at walls or ledges, and stops to shoot while
 * the player stays in its trigger. Update picks the probe direction and flips. FixedUpdate sets
 * horizontal velocity from facing and _isAttacking. AimAndShoot holds _isAttacking through the aim
 * and shooting waits. CanShoot fires the child weapon found in Awake and plays the audio source.
 */
using UnityEngine;
using System.Collections;

public class BasicEnemy : MonoBehaviour
{
    public float speed;
    public float wallAware;
    public float playerAware;
    public float aimingTime;
    public float shootingTime;
    public float groundCheckRadius;
    public LayerMask groundLayer;

    public Transform groundCheck;

    private Rigidbody2D _rigidbody;
    private Animator _animator;
    private AudioSource _audio;
    private Weapon_b _weapon;

    private Vector2 _movement;
    private Vector2 _direction;

    private bool _facingRight;
    private bool _isGrounded;
    private bool _isAttacking;

    private void Awake()
    {
        _rigidbody = GetComponent<Rigidbody2D>();
        _animator = GetComponent<Animator>();
        _weapon = GetComponentInChildren<Weapon_b>();
        _audio = GetComponent<AudioSource>();
    }

    /// <summary>
    /// A zero x scale matches neither branch and leaves _facingRight at its default of false.
    /// </summary>
    private void Start()
    {
        // Initial direction based on initial scale.
        if(transform.localScale.x < 0)
        {
            _facingRight = false;
        }
        else if(transform.localScale.x > 0)
        {
            _facingRight = true;
        }
    }

    private void Update()
    {
        // Raycast to watching ground and wall or forward
        _isGrounded = Physics2D.OverlapCircle(groundCheck.position, groundCheckRadius, groundLayer);
        
        // The probe points right only when the enemy is grounded and facing right; every other
        // case, including being airborne, uses left.
        if (_isGrounded)
        {
            _direction = Vector2.right;
        } 

        if(_facingRight == false || !_isGrounded)
        {
            _direction = Vector2.left;
        }

        // Flip when meet wall or lost ground
        if (_isAttacking == false)
        {
            // The wall raycast starts at the pivot and reaches wallAware units; flipping is
            // skipped while shooting, so an attack never turns the enemy.
            if (Physics2D.Raycast(transform.position, _direction, wallAware, groundLayer) || !_isGrounded)
            {
                Flip();
            }
        }
    }
    
    // Manage vel. by direction && isAttacking
    private void FixedUpdate()
    {
        // The speed's sign follows facing and is zero while attacking; vertical velocity is kept,
        // so gravity still acts.
        float velocityX = speed;

        if (_facingRight == false)
        {
            velocityX *= -1;
        }

        if(_isAttacking == true)
        {
            velocityX = 0f;
        }

        _rigidbody.velocity = new Vector2(velocityX, _rigidbody.velocity.y);
    }

    // Manage animation walk
    private void LateUpdate()
    {
        // Walk is true whenever the body moves, including any vertical speed.
        _animator.SetBool("Walk", _rigidbody.velocity != Vector2.zero);
    }

    // Detect player
    private void OnTriggerStay2D(Collider2D collision)
    {
        // Runs every physics step of overlap, but _isAttacking is set as the coroutine starts, so
        // only one AimAndShoot runs at a time.
        if(_isAttacking == false && collision.CompareTag("Player") && gameObject.activeSelf)
        {
            StartCoroutine("AimAndShoot");
        } 
    }

    // Change enemy direction
    private void Flip()
    {
        _facingRight = !_facingRight;
        float lookX = transform.localScale.x;
        lookX *= -1;
        transform.localScale = new Vector3(lookX, transform.localScale.y, transform.localScale.z);
    }

    // Manage ataque function
    private IEnumerator AimAndShoot()
    {
        // One shot takes aimingTime then shootingTime: aim, fire trigger, then the shooting wait
        // before patrol resumes.
        _isAttacking = true;
        yield return new WaitForSeconds(aimingTime);
        _animator.SetTrigger("Shoot");
        yield return new WaitForSeconds(shootingTime);
        _isAttacking = false;
    }

    // Ataque function
    private void CanShoot()
    {
        // Without a Weapon_b child, neither the shot nor the sound plays.
        if (_weapon != null)
        {
            _weapon.Shoot();
            _audio.Play();
        }
    }

    private void OnEnable()
    {
        _isAttacking = false;
    }

    /// <summary>
    /// Stopping the coroutine and clearing the flag lets the enemy patrol and aim again when it is
    /// re-enabled.
    /// </summary>
    private void OnDisable()
    {
        StopCoroutine("AimAndShoot");
        _isAttacking = false;
    }
}
