/*
 * Drives the archer's facing, its Walk animator bool and its sounds each frame from the player's
 * position. A ground circle and a ray toward the player set the _isGrounded and _isWall flags,
 * which ArcherWalk and LookAtPlayer read. The animator state tags Death and Hurt stop the archer
 * from turning and zero its horizontal speed. The state behaviours also call LookAtPlayer to turn
 * the archer.
 */
using UnityEngine;

public class ArcherMove : MonoBehaviour
{
    public Transform groundCheck;
    public bool isFlipped, _isGrounded, _isWall;
    public float rangeOfView, groundCheckRadius, wallAware;
    public LayerMask groundLayer;
    public Vector2 _returningPoint;
    public AudioClip _audioDamage, _audioAttack, _audioDying;

    private Player player;
    private Rigidbody2D _rigidBody;
    private Animator _animator;
    private AudioSource _audio;

    private void Awake()
    {
        _animator = GetComponent<Animator>();
        _rigidBody = GetComponent<Rigidbody2D>();
        _audio = GetComponent<AudioSource>();

        player = FindObjectOfType<Player>();
    }
    private void Start()
    {
        // The spawn position is stored once at Start; ArcherWalk copies it on state entry as the
        // point to walk back to.
        _returningPoint.x = _rigidBody.GetComponent<Transform>().position.x;
        _returningPoint.y = _rigidBody.GetComponent<Transform>().position.y;
        
    }
    private void Update()
    {
        // True when any groundLayer collider overlaps the circle at groundCheck.
        _isGrounded = Physics2D.OverlapCircle(groundCheck.position, groundCheckRadius, groundLayer);

        // The ray runs from the archer toward the player, for wallAware units.
        if (Physics2D.Raycast(transform.position, player.transform.position - transform.position, wallAware, groundLayer))
        {
            _isWall = true;
        }
        else if (!Physics2D.Raycast(transform.position, player.transform.position - transform.position, wallAware, groundLayer))
        {
            _isWall = false;
        }

        // While in the Death or Hurt state the archer keeps its current facing.
        if (!_animator.GetCurrentAnimatorStateInfo(0).IsTag("Death"))
        {
            if (!_animator.GetCurrentAnimatorStateInfo(0).IsTag("Hurt"))
            {
                LookAtPlayer(player.transform.position);
            }
        }

        if (_animator.GetCurrentAnimatorStateInfo(0).IsTag("Death") || _animator.GetCurrentAnimatorStateInfo(0).IsTag("Hurt"))
        {
            // Only horizontal speed is cleared, so gravity still acts during hurt and death.
            _rigidBody.velocity = new Vector2(0, _rigidBody.velocity.y);
        }
    }

    /// <summary>
    /// Flips the sprite by negating localScale.x when the target lies on the side the archer is not
    /// facing; isFlipped true means the target was last to the right. Example: archer at x 5 with
    /// isFlipped true and target at x 2 sets isFlipped false and negates the scale.
    /// </summary>
    public void LookAtPlayer(Vector2 target)
    {
        float localScale = transform.localScale.x;
        if (transform.position.x > target.x && isFlipped)
        {
            isFlipped = false;
            localScale *= -1;
        }
        else if (transform.position.x < target.x && !isFlipped)
        {
            isFlipped = true;
            localScale *= -1;
        }

        transform.localScale = new Vector3(localScale, transform.localScale.y, transform.localScale.z);

        // Walk depends on the player's x distance, not on target, so calls that pass the returning
        // point still test the player. At exactly rangeOfView with ground and a wall, neither
        // branch runs and Walk keeps its value.
        if (Mathf.Abs(transform.position.x - player.GetPlayerPosition().x) < rangeOfView
            && _isGrounded)
        {
            _animator.SetBool("Walk", true);
        }
        else if(Mathf.Abs(transform.position.x - player.GetPlayerPosition().x) > rangeOfView
            || !_isGrounded || !_isWall)
        {
            _animator.SetBool("Walk", false);
        }
    }

    /// <summary>
    /// Codes 1, 2 and 3 pick the damage, attack and dying clips; ArcherHealth sends 1 and 3 by
    /// message, and any other code plays nothing.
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
    public bool GetPlayerDying()
    {
        return player.GetIsDying();
    }
}
