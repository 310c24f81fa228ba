/*
 * Drives a ground enemy that turns toward the player and walks at it along x. It walks only while
 * the player is inside its detection trigger and within _rangeOfView, and stops at walls, ledges
 * and once the player enters the attack circle. An attack in range sets the Attack bool and starts
 * ColdDown, whose _isStop and _canAttack flags gate both walking and the next swing. Health and
 * attack scripts call Dying, SoundDemon and Stunning by name; the detector calls PlayerDetect and
 * PlayerOutSight.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BarbarianMove : MonoBehaviour
{
    private Rigidbody2D _rigidbody;
    private SpriteRenderer _renderer;
    private Animator _animator;
    private AudioSource _audioSource;
    private Player player;

    private bool _facingLeft;
    private bool _playerDetect;
    private bool _isGrounded;
    private bool _isWall;
    private bool _attackDetection;
    private bool _isStop;
    private bool _canAttack;
    private bool _isDeath;
    private bool _isStun;
    [SerializeField] private bool _canStun;

    [SerializeField] private float _groundCheckRadius;
    [SerializeField] private float _wallCheckRadius;
    [SerializeField] private float _attackCheckRadius;
    [SerializeField] private float _speed;
    [SerializeField] private float _rangeOfView;
    [SerializeField] private float _coldDownTime;
    [SerializeField] private float _attackTime;
    [SerializeField] private float _timeStunnig;
    [SerializeField] private LayerMask _groundLayer;
    [SerializeField] private LayerMask _playerLayer;
    public AudioClip audioDamage;
    public AudioClip audioAttack;
    public AudioClip audioDeath;
    public AudioClip audioStart;
    public AudioClip audioStun;
    public Transform groundCheck;
    public Transform wallCheck;
    public Transform attackCheck;

    private void Awake()
    {
        _rigidbody = GetComponent<Rigidbody2D>();
        _renderer = GetComponent<SpriteRenderer>();
        _animator = GetComponent<Animator>();
        _audioSource = GetComponent<AudioSource>();
        player = FindObjectOfType<Player>();
    }

    private void Start()
    {
        _playerDetect = false;
        _canAttack = true;
        _isStop = false;
        _isDeath = false;
        // Plays the start clip as soon as the enemy spawns.
        SoundDemon(1);
    }

    private void Update()
    {
        _isGrounded = Physics2D.OverlapCircle(groundCheck.position, _groundCheckRadius, _groundLayer);
        _isWall = Physics2D.OverlapCircle(wallCheck.position, _wallCheckRadius, _groundLayer);
        _attackDetection = Physics2D.OverlapCircle(attackCheck.position, _attackCheckRadius, _playerLayer);

        // Facing follows the player only when idle; during an attack, stun or death, or with the
        // player in the attack circle, the current facing is kept.
        if (!_isStop && !_isDeath && !_isStun && !_attackDetection && !player.GetIsDying())
        {
            LookAtPlayer(player.GetPlayerPosition());
        }

        // _isStop is only set here; ColdDown clears it at the end of the cooldown, so an Attack
        // state pauses facing and walking until then.
        if (_animator.GetCurrentAnimatorStateInfo(0).IsTag("Attack"))
        {
            _isStop = true;
        }

        // Moved in Update, so the step is the frame's time, at least one physics step since
        // MovePosition lands at the next one: speed per second does not depend on the frame rate.
        if (_playerDetect && _isGrounded && !_isDeath && !_isWall && !_attackDetection && Mathf.Abs(transform.position.x - player.transform.position.x) < _rangeOfView && !_isStop && !_isStun && !player.GetIsDying())
        {
            _animator.SetBool("Walk", true);
            Vector2 target = new Vector2(player.GetPlayerPosition().x, _rigidbody.position.y);
            Vector2 newPosition = Vector2.MoveTowards(_rigidbody.position, target, _speed * Mathf.Max(Time.deltaTime, Time.fixedDeltaTime));
            _rigidbody.MovePosition(newPosition);
        } else if(!_playerDetect || _attackDetection || _isWall || !_isGrounded || Mathf.Abs(transform.position.x - player.GetPlayerPosition().x) > _rangeOfView || _isStun)
        {
            _animator.SetBool("Walk", false);
        }
     
        // _canAttack is cleared before the coroutine starts, so one cooldown runs per swing; the
        // coroutine sets _isStop at once, which keeps the Attack state from restarting until it
        // finishes.
        if (_attackDetection && _canAttack && !_isDeath && !player.GetIsDying())
        {
            _animator.SetBool("Attack", true);
            _canAttack = false;
            StartCoroutine("ColdDown");
        } else if (!_attackDetection)
        {
            _animator.SetBool("Attack", false);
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

    /// <summary>
    /// _isDeath blocks facing, walking and attacking; the trigger starts the death animation while
    /// every bool is cleared.
    /// </summary>
    public void Dying()
    {
        _isDeath = true;
        _animator.SetTrigger("Death");
        _animator.SetBool("Stun", false);
        _animator.SetBool("Attack", false);
        _animator.SetBool("Walk", false);
    }

    /// <summary>
    /// Negates the x scale when the target is on the side opposite _facingLeft, so the scale's size
    /// is kept; _facingLeft starts false and changes only here.
    /// </summary>
    public void LookAtPlayer(Vector2 target)
    {
        float lookX = transform.localScale.x;
        if (transform.position.x > target.x && _facingLeft)
        {
            _facingLeft = false;
            lookX *= -1f;
        } else if (transform.position.x < target.x && !_facingLeft)
        {
            _facingLeft = true;
            lookX *= -1f;
        }
        transform.localScale = new Vector3(lookX, transform.localScale.y, transform.localScale.z);
    }

    /// <summary>
    /// Plays the damage clip, the same as SoundDemon(2).
    /// </summary>
    public void HurtSound()
    {
        SoundDemon(2);
    }

    /// <summary>
    /// Codes 1 to 5 pick the start, damage, attack, death and stun clips; other codes are ignored.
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
    /// Attack stays requested for _attackTime, then is dropped for _coldDownTime; no new attack
    /// starts until both have passed.
    /// </summary>
    private IEnumerator ColdDown()
    {
        _isStop = true;
        yield return new WaitForSeconds(_attackTime);
        _canAttack = false;
        _animator.SetBool("Attack", false);
        yield return new WaitForSeconds(_coldDownTime);
        _canAttack = true;
        _isStop = false;
    }

    /// <summary>
    /// Entered by name from BarbarianAttack when a swing meets the shield. _isStun halts facing and
    /// walking for _timeStunnig plus 0.1 seconds, with 0.3 seconds more when _canStun adds the cyan
    /// flash.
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

    /// <summary>
    /// Stops any playing clip once no camera renders the sprite.
    /// </summary>
    private void OnBecameInvisible()
    {
        _audioSource.Stop();
    }
}
