/*
 * Patrols the bear back and forth at a fixed speed. Each frame it checks ground under groundCheck
 * and casts a ray ahead, turning at walls or ledges unless attacking. Physics steps set horizontal
 * velocity, zeroed while attacking, stopped, hurt or dead. The Walk bool follows movement, and
 * SoundDemon plays clips by code.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Playables;

public class BearMove : MonoBehaviour
{
    
    public float speed, wallAware, groundCheckRadius;
    public LayerMask groundLayer;
    public Transform groundCheck;
    public AudioClip _audioDamage, _audioAttack, _audioDying;

    private Player player;
    public bool _isAttacking;
    private bool _isStop,_facingRight,_isGrounded;
    private Vector2 _movement,_direction;
    private Rigidbody2D _rigidbody;
    private Animator _animator;
    private AudioSource _audio;
    

    private void Awake()
    {
        _rigidbody = GetComponent<Rigidbody2D>();
        _animator = GetComponent<Animator>();
        _audio = GetComponent<AudioSource>();
        _isAttacking = false;
        _isStop = false;

        player = FindObjectOfType<Player>();

    }
    private void Start()
    {

        // Facing is read from the sign of the scale; at scale 0 _facingRight stays false.
        if (transform.localScale.x < 0)
        {
            _facingRight = false;
        }
        else if (transform.localScale.x > 0)
        {
            _facingRight = true;
        }

        _audio.clip = _audioAttack;
        _audio.Play();
       
    }
    private void Update()
    {
        
        _isGrounded = Physics2D.OverlapCircle(groundCheck.position, groundCheckRadius, groundLayer);
        
        // The direction ends up right only when grounded and facing right; otherwise it is left.
        if (_isGrounded){ _direction = Vector2.right;}
        if (!_facingRight || !_isGrounded) { _direction = Vector2.left; }
        if (!_isAttacking)
        {
            // A wall within wallAware or losing ground flips the bear, but not during an attack.
            if (Physics2D.Raycast(transform.position, _direction, wallAware, groundLayer) || !_isGrounded)
            {
                Flip();
            }
        }


    }
    private void FixedUpdate()
    {
        // Speed is positive to the right and negated when facing left.
        float velocityX = speed;
        if (!_facingRight)
        {
            velocityX *= -1;
        }
        if (_isAttacking || _animator.GetCurrentAnimatorStateInfo(0).IsTag("Death") || _animator.GetCurrentAnimatorStateInfo(0).IsTag("Hurt") || _isStop)
        {
            velocityX = 0;
        }
        
        _rigidbody.velocity = new Vector2(velocityX, _rigidbody.velocity.y);
    }
    private void LateUpdate()
    {
        // The Walk flag is set true whenever the body moves.
        _animator.SetBool("Walk", _rigidbody.velocity != Vector2.zero);
        
    }
    /// <summary>
    /// Sets _isStop, which is never cleared, so once set the bear stays still.
    /// </summary>
    public System.Collections.IEnumerator Stoping()
    {
        _isStop = true;
        yield return new WaitForSeconds(2f);
    }
    /// <summary>
    /// Flips both the facing flag and the sprite's x scale together so they stay in step.
    /// </summary>
    public void Flip()
    {
        _facingRight = !_facingRight;
        float theScaleX = transform.localScale.x;
        theScaleX *= -1;
        transform.localScale = new Vector3(theScaleX,transform.localScale.y,transform.localScale.z);
    }

    /// <summary>
    /// Codes 1, 2 and 3 select damage, attack and dying clips; BearHealth sends 1 and 3, other
    /// codes play nothing.
    /// </summary>
    public void SoundDemon(int code)
    {
        if(code == 1)
        {
            _audio.clip = _audioDamage;
            _audio.Play();
        }
        if(code == 2)
        {
            _audio.clip = _audioAttack;
            _audio.Play();
        }
        if (code == 3)
        {
            _audio.clip = _audioDying;
            _audio.Play();
        }
    }
    public bool GetPlayerDying()
    {
        return player.GetIsDying();
    }
}
