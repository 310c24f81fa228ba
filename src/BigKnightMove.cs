/*
 * Handles the boss's sensing, facing and sound. Update samples whether it is grounded, whether
 * level geometry lies within wallAware toward the player, and stops horizontal motion while a
 * Death or Hurt state plays. LookAtPlayer, called from the animator behaviours, flips the sprite
 * toward the player and sets the Walk flag. SoundDemon receives the numeric sound codes that
 * BigKnightHealth sends upwards. _returningPoint stores the spawn position, which BigKnightWalk
 * reads for its retreat.
 */
using UnityEngine;

public class BigKnightMove : MonoBehaviour
{
    private Rigidbody2D _rigidBody;
    private Animator _animator;

    #region Variables

    public Transform player;
    public Transform groundCheck;

    public bool isFlipped;
    /// <summary>
    /// Set each frame by the overlap circle at groundCheck; LookAtPlayer needs it true before it
    /// turns Walk on.
    /// </summary>
    public bool _isGrounded;
    /// <summary>
    /// Read by BigKnightWalk to switch from chasing to returning.
    /// </summary>
    public bool _isWall;

    public float rangeOfView;
    public float groundCheckRadius;
    public float wallAware;

    public LayerMask groundLayer;

    /// <summary>
    /// Filled in Start from the spawn position. BigKnightWalk copies it when the walk state begins,
    /// so it must already be set by then.
    /// </summary>
    public Vector2 _returningPoint;

    #endregion

    #region AudioEffect
    private AudioSource _audio;

    public AudioClip _audioDamage;
    public AudioClip _audioAttack;
    public AudioClip _audioAttackFail;
    public AudioClip _audioDying;
    #endregion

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

    // Update is called once per frame
    void Update()
    {
        // OverlapCircle returns a collider or null, and the implicit conversion turns that into a
        // bool.
        _isGrounded = Physics2D.OverlapCircle(groundCheck.position, groundCheckRadius, groundLayer);

        // The ray points from the boss toward the player and reaches only wallAware units.
        if (Physics2D.Raycast(transform.position, player.transform.position - transform.position, wallAware, groundLayer))
        {
            _isWall = true;
        }
        else if (!Physics2D.Raycast(transform.position, player.transform.position - transform.position, wallAware, groundLayer))
        {
            _isWall = false;
        }

        // Horizontal velocity is zeroed while dying or hurt, but the vertical component is kept so
        // gravity still acts.
        if (_animator.GetCurrentAnimatorStateInfo(0).IsTag("Death") || _animator.GetCurrentAnimatorStateInfo(0).IsTag("Hurt"))
        {
            _rigidBody.velocity = new Vector2(0f, _rigidBody.velocity.y);
        }

    }

    /// <summary>
    /// Faces by comparing its own x with player.position.x. Example: localScale.x 2, not flipped,
    /// player on the left gives a scale of -2 and isFlipped true, and a second call changes nothing
    /// until the player crosses back.
    /// </summary>
    public void LookAtPlayer(Vector2 target)
    {
        float value = transform.localScale.x;

        if (transform.position.x < player.position.x && isFlipped == true)
        {
            isFlipped = false;
            value *= -1;
        }
        else if (transform.position.x > player.position.x && isFlipped == false)
        {
            isFlipped = true;
            value *= -1;
        }

        transform.localScale = new Vector3(value, transform.localScale.y, transform.localScale.z);

        // Example: rangeOfView 8, boss at x 0, player at x 5, grounded gives 5 < 8, so Walk is set
        // to true. A player at x 12 turns Walk off.
        if (Mathf.Abs(transform.position.x - player.position.x) < rangeOfView && _isGrounded == true)
        {
            _animator.SetBool("Walk", true);
        }
        else if (Mathf.Abs(transform.position.x - player.position.x) > rangeOfView || _isGrounded == false || _isWall == false)
        {
            _animator.SetBool("Walk", false);
        }
    }


    /// <summary>
    /// Codes are 1 damage, 2 failed attack, 3 dying and 4 attack; any other value plays nothing.
    /// Each call swaps the clip on one AudioSource, so a new sound cuts off the current one.
    /// </summary>
    public void SoundDemon(int code)
    {
        if (code == 1)
        {
            _audio.clip = _audioDamage;
            _audio.Play();
        }

        if (code == 4)
        {
            _audio.clip = _audioAttack;
            _audio.Play();
        }

        if(code == 3)
        {
            _audio.clip = _audioDying;
            _audio.Play();
        }

        if(code == 2)
        {
            _audio.clip = _audioAttackFail;
            _audio.Play();
        }

    }
}
