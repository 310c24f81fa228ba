/*
 * Handles per-frame sensing and facing for the vampire, which the VampireStart and VampireWalk
 * animator behaviours read and call. Update refreshes the ground and wall flags, freezes
 * horizontal motion in Death or Hurt states, and otherwise turns toward the player. LookAtPlayer
 * also raises the animator's Teleport flag when the player is close. The class stores the spawn
 * position and plays clips chosen by a numeric code.
 */
using UnityEngine;

public class VampireMove : MonoBehaviour
{
    public Transform groundCheck;
    public bool isFlipped = false;
    public bool _isGrounded;
    public bool _isWall;
    public float rangeOfView; 
    public float groundCheckRadius; 
    public float wallAware;
    public float teleportPoint;
    public LayerMask groundLayer; 
    public Vector2 _returningPoint;

    public AudioClip _audioDamage;
    public AudioClip _audioAttack;
    public AudioClip _audioDying;
    

    Player player;
    Rigidbody2D _rigidBody;
    Animator _animator;
    AudioSource _audio;

    private void Awake()
    {
        _animator = GetComponent<Animator>();
        _rigidBody = GetComponent<Rigidbody2D>();
        _audio = GetComponent<AudioSource>();
        player = FindObjectOfType<Player>();
    }
    private void Start()
    {
        // This spawn position is recorded once here and never moved, and VampireWalk reads it as
        // its anchor on each state entry.
        _returningPoint.x = _rigidBody.GetComponent<Transform>().position.x;
        _returningPoint.y = _rigidBody.GetComponent<Transform>().position.y;
    }

    void Update()
    {
        // True when any groundLayer collider overlaps the circle of radius groundCheckRadius
        // around groundCheck.
        _isGrounded = Physics2D.OverlapCircle(groundCheck.position, groundCheckRadius, groundLayer);

        // _isWall is recomputed every frame from a ray toward the player, and VampireWalk stops
        // shuttling while it is set.
        if (Physics2D.Raycast(transform.position, player.gameObject.transform.position - transform.position, wallAware, groundLayer))
        {
            _isWall = true;
        }
        else if (!Physics2D.Raycast(transform.position, player.gameObject.transform.position - transform.position, wallAware, groundLayer))
        {
            _isWall = false;
        }

        // Zeroing x while keeping y lets the vampire fall while hurt or dying, and the early
        // return keeps it from turning.
        if (_animator.GetCurrentAnimatorStateInfo(0).IsTag("Death") || _animator.GetCurrentAnimatorStateInfo(0).IsTag("Hurt"))
        {
            _rigidBody.velocity = new Vector2(0, _rigidBody.velocity.y);
            return;
        }

        LookAtPlayer(player.gameObject.transform.position);
    }

    public void LookAtPlayer(Vector2 target)
    {
        // Flipping negates the current scale x, so the prefab's starting sign is kept as the base.
        // isFlipped is true while the target is to the left.
        float flip = transform.localScale.x;
        if (transform.position.x < target.x && isFlipped == true)
        {
            isFlipped = false;
            flip *= -1;
        }
        else if (transform.position.x > target.x && isFlipped == false)
        {
            isFlipped = true;
            flip *= -1;
        }
        transform.localScale = new Vector3(flip, transform.localScale.y, transform.localScale.z); 
        // Range is checked on x alone and against GetPlayerPosition, not target: with rangeOfView
        // 4, vampire x 10 and player x 7 the gap is 3, so Teleport is set. Nothing here clears it.
        if (Mathf.Abs(transform.position.x - player.GetPlayerPosition().x) < rangeOfView)
        {
            _animator.SetBool("Teleport", true);
        }
    }

    public void SoundDemon(int code)
    {
        // Codes 1 to 3 pick the damage, attack and dying clips, and any other code plays nothing.
        // Setting the clip and then calling Play cuts off whatever the source was playing.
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
