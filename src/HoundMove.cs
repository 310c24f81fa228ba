/*
 * Drives a hound's chase and attack cycle each frame. Update probes ground, wall and attack
 * circles, turns toward the player and walks toward the player's x while the player is detected,
 * the hound is grounded and unblocked, and the player is within _rangeOfView. When the player
 * enters the attack circle, it starts an attack and the ColdDown routine. Other scripts change its
 * state through messages: the detector sends PlayerDetect, PlayerOutSight, Blinding and Sighting,
 * HoundHealth sends Dying and SoundDemon, and HoundAttack sends Stunning. While _isStop, _isStun,
 * _isDeath or _inShadow holds, it blocks movement or turning.
 */
using System.Collections; //<--- This is the code that allows me to use enumerators.
using System.Collections.Generic;
using UnityEngine;

public class HoundMove : MonoBehaviour
{
    /// <summary>
    /// True while localScale.x has the opposite sign from the one it started with.
    /// </summary>
    private bool isFlipped = false;
    private bool _playerDetect;
    private bool _isGrounded;
    private bool _isWall;
    private bool _attackDetection;
    private bool _isStop;
    private bool _canAttack;
    private bool _isDeath;
    private bool _isStun;
    private bool _inShadow;

    [SerializeField]
    private bool _canStun;
    [SerializeField]
    private float _groundCheckRadius;
    [SerializeField]
    private float _wallCheckRadius;
    [SerializeField]
    private float _attackCheckRadius;
    [SerializeField]
    private float _speed;    
    [SerializeField]
    private float _rangeOfView;    
    [SerializeField]
    private float _coldDownTime;
    [SerializeField]
    private float _attackTime;
    [SerializeField]
    private float _timeStunnig;     
    [SerializeField]
    private LayerMask _groundLayer;    
    [SerializeField]
    private LayerMask _playerLayer;

    private Rigidbody2D _rigidbody;
    private SpriteRenderer _renderer;
    private Animator _animator;
    private AudioSource _audioSource;

    public AudioClip audioDamage;
    public AudioClip audioAttack;
    public AudioClip audioDeath;
    public AudioClip audioStart;
    public AudioClip audioStun;
    public GameObject detector;       
    public Transform groundCheck;
    public Transform wallCheck;
    public Transform attackCheck;

    private Player player;

    private void Awake()
    {
        _rigidbody = GetComponent<Rigidbody2D>();
        _renderer = GetComponent<SpriteRenderer>();
        _animator = GetComponent<Animator>();
        _audioSource = GetComponent<AudioSource>();
    }

    private void Start()
    {
        _playerDetect = false;
        _canAttack = true;
        _isStop = false;
        _isDeath = false;
        _inShadow = false;
        SoundDemon(1);
        player = FindObjectOfType<Player>();
    }

    private void Update()
    {
        // Walls are probed on the ground layer too, so any ground collider near wallCheck stops
        // the walk.
        _isGrounded = Physics2D.OverlapCircle(groundCheck.position, _groundCheckRadius, _groundLayer);
        _isWall = Physics2D.OverlapCircle(wallCheck.position, _wallCheckRadius, _groundLayer);
        _attackDetection = Physics2D.OverlapCircle(attackCheck.position, _attackCheckRadius, _playerLayer);
        // The hound keeps its facing while stopped, stunned, dead, blinded or with the player
        // inside attack reach.
        if (!_isStop && !_isDeath && !_isStun && !_attackDetection && !_inShadow)
        {
            LookAtPlayer(player.GetPlayerPosition());
        }        
        // Any base layer state tagged Attack holds the hound still; only ColdDown clears _isStop
        // again.
        if (_animator.GetCurrentAnimatorStateInfo(0).IsTag("Attack"))
        {
            _isStop = true;
        }

        if (_playerDetect && _isGrounded && !_isDeath && !_isWall && !_attackDetection &&
            Mathf.Abs(transform.position.x - player.transform.position.x) < _rangeOfView && !_isStop && !_isStun)
        {
            _animator.SetBool("Walk", true);
            // Only x follows the player, so this step never moves the hound vertically.
            Vector2 target = new Vector2(player.GetPlayerPosition().x, _rigidbody.position.y);
            // Update steps by the frame time, at least one physics step since MovePosition lands at
            // the next one, so the chase speed follows _speed at any frame rate.
            Vector2 newPos = Vector2.MoveTowards(_rigidbody.position, target, _speed * Mathf.Max(Time.deltaTime, Time.fixedDeltaTime));
            _rigidbody.MovePosition(newPos);
        }        
        else if (!_playerDetect || _attackDetection || _isWall || !_isGrounded || 
            Mathf.Abs(transform.position.x - player.GetPlayerPosition().x) > _rangeOfView || _isStun)
        {
            _animator.SetBool("Walk", false);
        }

        // _canAttack is cleared before ColdDown starts, so only one ColdDown runs until it has
        // waited _attackTime and the cooldown.
        if (_attackDetection && _canAttack)
        {            
            _canAttack = false;
            _animator.SetBool("Attack", true);
            StartCoroutine("ColdDown");            
        }
        else if (!_attackDetection )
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
    public void Dying()
    {
        _isDeath = true;
        _animator.SetTrigger("Death");
        _animator.SetBool("Stun", false);
        _animator.SetBool("Attack", false);
        _animator.SetBool("Walk", false);        
    }
    /// <summary>
    /// Changes the sign of scale x only when the target crosses to the other side, and changes
    /// nothing at equal x. For example, starting unflipped with the target to the left, isFlipped
    /// becomes true and scale x changes sign once.
    /// </summary>
    public void LookAtPlayer(Vector2 target)
    {
        float currentLocalScaleX = transform.localScale.x;
        if (transform.position.x < target.x && isFlipped == true)
        {
            isFlipped = false;
            currentLocalScaleX *= -1;
        }
        else if (transform.position.x > target.x && isFlipped == false)
        {
            isFlipped = true;
            currentLocalScaleX *= -1;
        }

        transform.localScale = new Vector3(currentLocalScaleX, transform.localScale.y, transform.localScale.z);
    }
    /// <summary>
    /// Arrives every frame while the player is in shadow, so attacks stay off and the walk
    /// animation stays cleared.
    /// </summary>
    public void Blinding()
    {
        _inShadow = true;
        _canAttack = false;
        _animator.SetBool("Walk", false);
    }      
    public void Sighting()
    {
        // Only leaving the shadow gives the attack back; a cooldown set by ColdDown is kept.
        if (_inShadow)
        {
            _canAttack = true;
        }
        _inShadow = false;
    }
    public void HurtSound()
    {
        SoundDemon(2);
    }
    /// <summary>
    /// Codes 1 to 5 pick the start, damage, attack, death and stun clips; other codes play nothing.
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
    }
    public bool GetPlayerDying()
    {
        return player.GetIsDying();
    }
    /// <summary>
    /// Holds the hound still for _attackTime plus _coldDownTime. With 0.5 and 1.0, the next attack
    /// can start 1.5 seconds after this one.
    /// </summary>
    IEnumerator ColdDown()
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
    /// _canStun only adds a 0.3 second cyan flicker; the stun itself lasts _timeStunnig. _isStun
    /// stays true for 0.1 seconds after the Stun bool clears, so with _timeStunnig 1 and the
    /// flicker the hound is stunned for 1.4 seconds.
    /// </summary>
    IEnumerator Stunning()
    {
        _isStun = true;
        _animator.SetBool("Stun", true);
        SoundDemon(5);
        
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
        _animator.SetBool("Stun", false);
        yield return new WaitForSeconds(0.1f);
        _isStun = false;
    }
    /// <summary>
    /// Stops any clip once the hound is out of every camera view.
    /// </summary>
    private void OnBecameInvisible()
    {
        _audioSource.Stop();
    }
}
