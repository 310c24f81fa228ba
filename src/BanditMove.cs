/*
 * Drives an enemy that stands facing the player, then walks to itemToCatch once the player has
 * been seen. It holds a 0.683 second catch before hiding the item, then chases the player along x
 * and attacks when the player is inside the hit circle. Update turns overlap circles and the
 * animator's current tags into flags, FixedUpdate moves the body from those flags, and LateUpdate
 * pushes Walk, Catch and Attack to the animator. The detector and health scripts reach it by name
 * through SendMessageUpwards.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BanditMove : MonoBehaviour
{
    private Rigidbody2D _rigidbody;
    private Animator _animator;
    private SpriteRenderer _renderer;
    private AudioSource _audioSource;

    private bool _isGrounded;
    private bool _isWall;
    private bool _isWaiting;
    private bool _facingRight;
    private bool _isFlipped;
    private bool _canMove;
    private bool _canAttack;
    private bool _canCatch;
    private bool _isMoving;
    private bool _catchItem;
    private bool _attacking;
    private bool _inSight;
    private bool _firstSight;
    private bool _itemPosition;
    private bool _isStop;
    private bool _isAttacking;
    private bool _isStun;
    private bool _isDeath;
    [SerializeField] private bool _canStun;

    [SerializeField] private float _speed;
    [SerializeField] private float _groundGradius;
    [SerializeField] private float _wallRadius;
    [SerializeField] private float _attackRange;
    [SerializeField] private float _timeStunnig;
    [SerializeField] private Vector2 _direction;
    [SerializeField] private Vector2 _objectPosition;
    [SerializeField] private LayerMask _groundMask;
    [SerializeField] private LayerMask _playerMask;
    public AudioClip audioStart;
    public AudioClip audioDamage;
    public AudioClip audioAttack;
    public AudioClip audioDeath;
    public AudioClip audioStun;

    public Transform groundPoint;
    public Transform wallPoint;
    public Transform hitBox;
    public GameObject itemToCatch;
    private Player player;

    private void Awake()
    {
        _renderer = GetComponent<SpriteRenderer>();
        _rigidbody = GetComponent<Rigidbody2D>();
        _animator = GetComponent<Animator>();
        _audioSource = GetComponent<AudioSource>();
        player = FindObjectOfType<Player>();
    }

    private void Start()
    {
        _isWaiting = true;
        _canCatch = false;
        _canAttack = false;
        _isMoving = false;
        _catchItem = false;
        _inSight = false;
        _firstSight = false;
        _isStop = false;
        _isAttacking = false;
        _isDeath = false;
        if(transform.localScale.x < 0)
        {
            _facingRight = !_facingRight;
        } else if (transform.localScale.x > 0)
        {
            _facingRight = true;
        }
        // Turns toward the player once before the first frame; LookAtPlayer changes the scale only
        // when _isFlipped disagrees with the player's side.
        LookAtPlayer(player.transform.position); 
    }

    private void Update()
    {
        // Ground under groundPoint and a wall at wallPoint are tested on _groundMask; the player
        // inside the hitBox radius is tested on _playerMask.
        _isGrounded = Physics2D.OverlapCircle(groundPoint.position, _groundGradius, _groundMask);
        _isWall = Physics2D.OverlapCircle(wallPoint.position, _wallRadius, _groundMask);
        _attacking = Physics2D.OverlapCircle(hitBox.position, _attackRange, _playerMask);

        // Turns around at a wall or a ledge; Flip toggles _isFlipped too, so LookAtPlayer stays in
        // step with the new scale.
        if (_isWall || !_isGrounded)
        {
            Flip();
        }

        // While waiting, which is before first sight and again after the catch, the enemy keeps
        // facing the player unless it is attacking or dead.
        if(_isWaiting && !_isAttacking && !_isDeath)
        {
            LookAtPlayer(player.GetPlayerPosition());
        }

        // _isMoving, set here, keeps this branch from running again during the walk to the item.
        if(_firstSight && !_isMoving && !_catchItem && !_itemPosition && !_isDeath)
        {
            _canMove = true;
            _isMoving = true;
            _isWaiting = false;
            LookAtPlayer(itemToCatch.transform.position);
        }

        // Arrival is tested on x only, within 0.1 units; _itemPosition, set here, makes the catch
        // coroutine start a single time.
        if (Mathf.Abs(itemToCatch.transform.position.x - _rigidbody.position.x) < 0.1f && _firstSight && _isMoving && !_itemPosition && !_isDeath)
        {
            _canMove = false;
            _isMoving = false;
            _itemPosition = true;
            StartCoroutine("CatchingItem");
        }
        
        
        // With the player in range but dying, _canAttack keeps its last value; it is cleared only
        // when the circle is empty.
        if(_attacking && !_isDeath && !player.GetIsDying())
        {
            _canMove = false;
            _isMoving = false;
            _canAttack = true;
        } else if (!_attacking)
        {
            _canAttack = false;
        }
        if (_animator.GetCurrentAnimatorStateInfo(0).IsTag("Attack"))
        {
            _isAttacking = true;
        } else
        {
            _isAttacking = false;
        }
        if(_animator.GetCurrentAnimatorStateInfo(0).IsTag("Death") || _animator.GetCurrentAnimatorStateInfo(0).IsTag("Hurt"))
        {
            _isStop = true;
        } else
        {
            _isStop = false;
        }
    }

    private void FixedUpdate()
    {
        // Before the catch, steps toward the item's x at the body's own height, at most _speed *
        // fixedDeltaTime per step: speed 3 with a 0.02 step moves 0.06 units.
        if (_isMoving && !_itemPosition && !_catchItem && !_isStop && !_isAttacking && !_isDeath) 
        {
            _objectPosition = new Vector2(itemToCatch.transform.position.x, _rigidbody.position.y);
            Vector2 newPosition = Vector2.MoveTowards(_rigidbody.position, _objectPosition, _speed * Time.fixedDeltaTime);
            _rigidbody.MovePosition(newPosition);
        }
        // After the catch, chases the player's x while the player is outside the attack circle;
        // PlayerDetection and PlayerOutSight toggle _isMoving in this phase.
        if (_isMoving && _catchItem && !_attacking && !_isStop && !_isAttacking && !_isDeath)
        {
            _objectPosition = new Vector2(player.GetPlayerPosition().x, _rigidbody.position.y);
            Vector2 newPosition = Vector2.MoveTowards(_rigidbody.position, _objectPosition, _speed * Time.fixedDeltaTime);
            _rigidbody.MovePosition(newPosition);
        } 
        // Clears velocity while the player is in attack range, so the body stands still for the
        // swing.
        if (_attacking) 
        {
            _rigidbody.velocity = Vector2.zero;
        }
    }

    private void LateUpdate()
    {
        _animator.SetBool("Walk", _canMove);
        _animator.SetBool("Catch", _canCatch);
        _animator.SetBool("Attack", _canAttack);
    }

    /// <summary>
    /// Sets x scale to +1 when the target is to the left and -1 when it is to the right, but only
    /// when _isFlipped says the enemy faces the other way; otherwise the current scale is kept.
    /// </summary>
    public void LookAtPlayer(Vector2 target)
    {
        float lookX = transform.localScale.x;
        if (transform.position.x > target.x && _isFlipped)
        {
            _isFlipped = false;
            lookX = 1f;
        }
        else if (transform.position.x < target.x && !_isFlipped)
        {
            _isFlipped = true;
            lookX = -1f;
        }
        transform.localScale = new Vector3(lookX, transform.localScale.y, transform.localScale.z);
    }

    private void Flip()
    {
        float lookX = transform.localScale.x;
        _facingRight = !_facingRight;
        _isFlipped = !_isFlipped;
        lookX *= -1f;
        transform.localScale = new Vector3(lookX, transform.localScale.y, transform.localScale.z); 
    }

    /// <summary>
    /// Called by name from the health script at zero health; _isDeath blocks every movement and
    /// facing branch, and clearing the bools leaves only the Death trigger.
    /// </summary>
    public void Dying()
    {
        _isDeath = true;
        _animator.SetTrigger("Death");
        _animator.SetBool("Stun", false);
        _animator.SetBool("Attack", false);
        _animator.SetBool("Walk", false);
        _animator.SetBool("Catch", false);
    }
    /// <summary>
    /// Codes 1 to 5 pick the start, damage, attack, death and stun clips; any other code plays
    /// nothing. Setting a new clip and calling Play cuts off the current sound.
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
        if(code == 5)
        {
            _audioSource.clip = audioStun;
            _audioSource.Play();
        }
    }

    /// <summary>
    /// Called every physics step while the detector trigger overlaps the player; only after the
    /// catch does it also resume the chase.
    /// </summary>
    public void PlayerDetection()
    {
        _firstSight = true;
         if (_catchItem)
        {
            _isMoving = true;
            _canMove = true;
        }
    }

    /// <summary>
    /// Before the catch, leaving sight does not stop the walk to the item.
    /// </summary>
    public void PlayerOutSight()
    {
        if (_catchItem)
        {
            _isMoving = false;
            _canMove = false;
        }
    }

    /// <summary>
    /// The catch is held for 0.683 seconds before the item is hidden. The closing Flip turns the
    /// enemy away from the item, and _isWaiting lets Update face the player again.
    /// </summary>
    private IEnumerator CatchingItem()
    {
        _canCatch = true;
        yield return new WaitForSeconds(0.683f);
        itemToCatch.SetActive(false);
        _catchItem = true;
        _canCatch = false;
        _isWaiting = true;
        Flip();
    }

    /// <summary>
    /// A stun lasts _timeStunnig plus 0.1 seconds, and 0.3 seconds longer when _canStun runs the
    /// cyan flash first.
    /// </summary>
    private IEnumerator Stunning()
    {
        _isStun = true;
        _animator.SetBool("Stun", true);
        SoundDemon(5);
        if (_canStun)
        {
            _renderer.color = Color.cyan;
            yield return new WaitForSeconds(.1f);
            _renderer.color = Color.white;
            yield return new WaitForSeconds(.1f);
            _renderer.color = Color.cyan;
            yield return new WaitForSeconds(.1f);
            _renderer.color = Color.white;
        }
        yield return new WaitForSeconds(_timeStunnig);
        _animator.SetBool("Stun", false);
        yield return new WaitForSeconds(0.1f);
        _isStun = false;
    }

    /// <summary>
    /// Polled by the health script each frame to remove the enemy while the player is dying.
    /// </summary>
    public bool GetPlayerDying()
    {
        return player.GetIsDying();
    }
}
