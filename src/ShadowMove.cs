/*
 * Drives a shadow enemy that patrols between two points fixed around its start position, and plays
 * its sounds. Update reads the animator's state tags to freeze or release horizontal motion, and
 * starts Creating once to begin walking right. Each turn is handed to FlippingRight or
 * FlippingLeft, which face the other way, pause two seconds and reverse direction. localScaleX is
 * written to the transform every frame, so facing is changed only through that field. ShadowHealth
 * calls in through SoundDemon, CurePlayer and GetPlayerDying.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ShadowMove : MonoBehaviour
{
    private Player player;
    private Rigidbody2D _rigidbody;
    private AudioSource _audioSource;
    private Animator _animator;
    /// <summary>
    /// Patrol ends, distanceRight to the right and distanceLeft to the left of _initialPoint, at
    /// the same y.
    /// </summary>
    private Vector2 _rightPoint;
    private Vector2 _leftPoint;
    private Vector2 _initialPoint;
    /// <summary>
    /// Facing sign applied to localScale.x every frame. The flip coroutines set it to -1 or 1.
    /// </summary>
    private float localScaleX;
    /// <summary>
    /// Copy of speed taken in Start. The flip coroutines set speed to zero and later restore it
    /// from here.
    /// </summary>
    private float temporalSpeed;
    /// <summary>
    /// False until the first Update, which sets it and starts Creating exactly once.
    /// </summary>
    private bool _isAlive;
    private bool _canMove;
    /// <summary>
    /// Each flag arms one end check in Update and is cleared when that end is reached, so each turn
    /// starts once.
    /// </summary>
    private bool _isMovingRight;
    private bool _isMovingLeft;
    private bool _isFlipped;
    private bool _canAttack;
    private bool _isAttacking;
    public AudioClip audioAttack, audioDamage, audioDying; 
    public Vector2 direction;
    public float speed;
    public float distanceRight;
    public float distanceLeft;
    public float attackRange;
    public float distance;
    public float healthCure;

    private void Awake()
    {
        _animator = GetComponent<Animator>();
        _rigidbody = GetComponent<Rigidbody2D>();
        _audioSource = GetComponent<AudioSource>();
        // Initial facing comes from the scale set on the object in the scene.
        localScaleX = GetComponent<Rigidbody2D>().transform.localScale.x;
        player = FindObjectOfType<Player>();
    }

    void Start()
    {
        
        _initialPoint = _rigidbody.transform.position;
        // Example: a start at x = 5 with distanceRight 3 and distanceLeft 2 gives turn points at x
        // = 8 and x = 3.
        _rightPoint = new Vector2(_initialPoint.x + distanceRight, _initialPoint.y);
        _leftPoint = new Vector2(_initialPoint.x - distanceLeft, _initialPoint.y);
        temporalSpeed = speed;
        _isAlive = false;
        _canMove = false;
        _isFlipped = false;
        _canAttack = true;
        // Code 2 plays the attack clip on spawn.
        SoundDemon(2);
    }
    
    // Update is called once per frame
    void Update()
    {
        // Reapplied every frame so that localScaleX decides facing even if something else changes
        // the scale.
        transform.localScale=new Vector3(localScaleX, transform.localScale.y, transform.localScale.z);

        // In Idle, Attack or Death states, horizontal velocity is zeroed and vertical velocity is
        // kept.
        if (_animator.GetCurrentAnimatorStateInfo(0).IsTag("Idle")||_animator.GetCurrentAnimatorStateInfo(0).IsTag("Attack")||_animator.GetCurrentAnimatorStateInfo(0).IsTag("Death"))
        {
            _rigidbody.velocity= new Vector2(0, _rigidbody.velocity.y);
        }
        
        if (_animator.GetCurrentAnimatorStateInfo(0).IsTag("Walk"))
        {
            _canMove = true;
        }
        
        // Evaluated after the Walk check, so a Death state always ends movement and attacks.
        if (_animator.GetCurrentAnimatorStateInfo(0).IsTag("Death"))
        {
            _canMove = false;
            _canAttack = false;
        }
        
        if (!_isAlive)
        {
            _isAlive = true;
            StartCoroutine("Creating");
        }

        if (_canMove)
        {
            // Velocity is direction times speed, so while a flip has set speed to 0 the shadow
            // stands still even if _canMove is true.
            _rigidbody.velocity = new Vector2(direction.x * speed, direction.y * speed);
        }
        else if(!_canMove)
        {
            _rigidbody.velocity= new Vector2(0,_rigidbody.velocity.y);
        }

        // Reaching or passing the right point while heading right stops the walk and starts the
        // turn. _isMovingRight is cleared first so the coroutine is not started again next frame.
        if (_rigidbody.transform.position.x >= _rightPoint.x && _isMovingRight)
        {
            _isMovingRight = false;
            _animator.SetBool("Walk", false);
            StartCoroutine("FlippingRight");
            
        }

        if (_rigidbody.transform.position.x <= _leftPoint.x && _isMovingLeft)
        {
            _isMovingLeft = false;
            _animator.SetBool("Walk", false);
            StartCoroutine("FlippingLeft");
            
        }
    }

    private IEnumerator Creating()
    {
        // Waits 0.1 s, then walks right using the direction set in the inspector.
        yield return new WaitForSeconds(.1f);
        _animator.SetBool("Walk",true);
        _isMovingRight = true;
        _canMove = true;
        StopCoroutine("Creating");
    }

    private IEnumerator FlippingRight()
    {
        
        // Faces left, stands for 2 s, then walks toward _leftPoint with direction (-1, 0).
        localScaleX = -1;
        transform.localScale=new Vector3(localScaleX, transform.localScale.y, transform.localScale.z);
        speed = 0;
        _canMove = false;
        yield return new WaitForSeconds(2f);
        _animator.SetBool("Walk", true);
        _canMove = true;
        _isMovingLeft = true;
        speed = temporalSpeed;
        direction = new Vector2(-1, 0);
        StopCoroutine("FlippingRight");
        
    }
    
    private IEnumerator FlippingLeft()
    {
        // Mirror of FlippingRight: faces right, then after 2 s walks toward _rightPoint with
        // direction (1, 0).
        localScaleX = 1;
        transform.localScale=new Vector3(localScaleX, transform.localScale.y, transform.localScale.z);
        speed = 0;
        _canMove = false;
        yield return new WaitForSeconds(2f);
        _animator.SetBool("Walk", true);
        _canMove = true;
        _isMovingRight = true;
        speed = temporalSpeed;
        direction = new Vector2(1, 0);
        StopCoroutine("FlippingLeft");
        
    }

    private IEnumerator Attack()
    {
        // Waits 0.767 s and then 0.5 s, and ends the attack only if the player is now beyond
        // attackRange.
        yield return new WaitForSeconds(.767f);
        yield return new WaitForSeconds(.5f);
        if (Vector2.Distance(player.GetPlayerPosition(), _rigidbody.transform.position)>attackRange)
        {
            _animator.SetBool("Attack", false);
            _canAttack = false;
            StartCoroutine("Waiting");
            _isAttacking = false;
            StopCoroutine("Attack");
        }
        
    }

    private IEnumerator Waiting()
    {
        // Cooldown: walking resumes after 1 s, and attacking is allowed again 1 s after that.
        yield return new WaitForSeconds(1f);
        _animator.SetBool("Walk", true);
        _canMove = true;
        yield return new WaitForSeconds(1f);
        _canAttack = true;
        StopCoroutine("Waiting");
    }

    public void CurePlayer()
    {
        // Plays the Recovery animation and sound code 9 on the player, then adds healthCure to its
        // health.
        player.GetComponent<Animator>().SetTrigger("Recovery");
        player.GetComponent<SoundPlayer>().SoundDamage(9);
        player.GetComponent<PlayerHealth>().AddHealth(healthCure);
    }

    private void LookAtPlayer()
    {
        // Only updates localScaleX toward the player. The transform changes when Update next
        // applies it.
        if (transform.position.x > player.transform.position.x && _isFlipped)
        {
            _isFlipped = false;
            localScaleX = -1;
        }
        else if (transform.position.x < player.transform.position.x && !_isFlipped)
        {
            _isFlipped = true;
            localScaleX = 1;
        }
    }

    public void SoundDemon(int code)
    {
        // Codes 1, 2 and 3 select the damage, attack and dying clips. Any other code plays
        // nothing.
        if (code == 1)
        {
            _audioSource.clip = audioDamage;
            _audioSource.Play();
        }

        if (code == 2)
        {
            _audioSource.clip = audioAttack;
            _audioSource.Play();
        }

        if (code == 3)
        {
            _audioSource.clip = audioDying;
            _audioSource.Play();
        }
    }

    public bool GetPlayerDying()
    {
        // ShadowHealth polls this every frame to decide when to schedule its own removal.
        return player.GetIsDying();
    }
}
