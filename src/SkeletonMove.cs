/*
 * Holds a skeleton's sensing, facing and sounds for its animator behaviours and trigger children.
 * Update refreshes _isGrounded from an overlap circle at groundCheck and _isWall from a raycast
 * toward the player. It also zeroes horizontal velocity during Hurt or Death states. LookAtPlayer,
 * called each frame by SkeletonStart, turns the sprite toward a target and sets WalkSkeleton from
 * distance and ground. The public message methods only set the WalkSkeleton and Attack bools.
 */
using UnityEngine;
using UnityEngine.UI;

public class SkeletonMove : MonoBehaviour
{
    public Transform player;
    public Transform groundCheck;
    public bool isFlipped;
    public bool _isGrounded;
    public bool _isWall;
    
    public float rangeOfView;
    public float groundCheckRadius;
    public float wallAware;

    public LayerMask groundLayer;
    private Rigidbody2D _rigidBody;
    private Animator _animator;
    /// <summary>
    /// Position recorded in Start.
    /// </summary>
    public Vector2 _returningPoint;

    public AudioClip _audioDamage, _audioAttack, _audioDying;

    private AudioSource _audio;

    private void Awake()
    {
        _animator = GetComponent<Animator>();
        _rigidBody = GetComponent<Rigidbody2D>();
        _audio = GetComponent<AudioSource>();
    }

    void Start()
    {
        _returningPoint.x = _rigidBody.GetComponent<Transform>().position.x;
        _returningPoint.y = _rigidBody.GetComponent<Transform>().position.y;
    }

    
    void Update()
    {
        // True when any groundLayer collider overlaps a circle of groundCheckRadius at
        // groundCheck.
        _isGrounded = Physics2D.OverlapCircle(groundCheck.position, groundCheckRadius, groundLayer);

        // The ray points from the skeleton toward the player; the ray length is wallAware.
        if (Physics2D.Raycast(this.transform.position, player.transform.position - this.transform.position, wallAware, groundLayer))
        {
            _isWall = true;
        }
        
        else if(!Physics2D.Raycast(this.transform.position, player.transform.position - this.transform.position, wallAware, groundLayer))
        {
            _isWall = false;
        }

        // In Death or Hurt states, horizontal velocity is zeroed and falling is kept.
        if (_animator.GetCurrentAnimatorStateInfo(0).IsTag("Death")||_animator.GetCurrentAnimatorStateInfo(0).IsTag("Hurt"))
        {
            _rigidBody.velocity=new Vector2(0,_rigidBody.velocity.y);
        }
    }

    public void LookAtPlayer(Vector2 target)
    {
        float localScaleX = transform.localScale.x;
        
        // isFlipped records that the scale has been negated, and each branch negates it once, so
        // facing toggles only when the target crosses sides. Example: scale 1, not flipped, target
        // to the left gives scale -1 and isFlipped true.
        if (transform.position.x<target.x && isFlipped)
        {
            isFlipped = false;
            localScaleX *= -1;

        }
        else if (transform.position.x>target.x&&!isFlipped)
        {
            isFlipped = true;
            localScaleX *= -1;
        }

        transform.localScale = new Vector3(localScaleX, transform.localScale.y, transform.localScale.z);
        
        // Distance is measured to the player field, not to target. The skeleton walks when within
        // rangeOfView and grounded. At exactly rangeOfView while grounded with _isWall set,
        // neither branch runs and the bool keeps its value.
        if (Mathf.Abs(transform.position.x-player.position.x)<rangeOfView&&_isGrounded)
        {
            _animator.SetBool("WalkSkeleton", true);
        }
        else if(Mathf.Abs(transform.position.x-player.position.x)>rangeOfView||!_isGrounded||!_isWall)
        {
            _animator.SetBool("WalkSkeleton",false);
            
        }
    }

    /// <summary>
    /// Sent up by the SkeletonWalkPlayer trigger child while the player is inside, and on leaving.
    /// </summary>
    public void WalkSkeleton()
    {
        _animator.SetBool("WalkSkeleton", true);
    }

    public void StopSkeleton()
    {
        _animator.SetBool("WalkSkeleton", false);
    }

    /// <summary>
    /// Sent up by the SkeletonAttackPlayer trigger child while the player is inside, and on
    /// leaving.
    /// </summary>
    public void AttackSkeleton()
    {
        _animator.SetBool("Attack", true);
    }

    public void DontAttackSkeleton()
    {
        _animator.SetBool("Attack", false);
    }

    /// <summary>
    /// Same code mapping as ShadowMove: 1 plays damage, 2 attack and 3 dying. Other codes play
    /// nothing.
    /// </summary>
    public void SoundDemon(int code)
    {
        if (code == 1)
        {
            _audio.clip = _audioDamage;
            _audio.Play();
        }

        if (code == 2)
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

}
