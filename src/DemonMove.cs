/*
 * Senses the demon's surroundings each frame and serves the animator state behaviours. Update
 * checks for ground, checks whether terrain lies between the demon and the player, and freezes
 * horizontal motion in Death or Hurt states. Otherwise it sends MagicCreate requests that depend
 * on the player's distance and on enrage. LookAtPlayer is called by the state behaviours to face a
 * target and set the Walk bool. SoundDemon receives codes through SendMessageUpwards from
 * DemonHealth and from Start. The spawn position is saved as _returningPoint in Start so the
 * walking and returning states can read it when they begin.
 */
using UnityEngine;

using UnityEngine.UI;


public class DemonMove : MonoBehaviour
{

    public Transform groundCheck;
    public GameObject barrier;

    private bool isFlipped = false;
    private bool _isGrounded;
    public bool _isWall;


    public float rangeOfView; //distansia de player para andar
    public float groundCheckRadius; // Distancia de checkeo para el suelo
    public float wallAware;
    public float rangeOfMagic; //Distansia de player para que lance magia
    public LayerMask groundLayer;//Capa especifica del terreno donde se mueve el enemigo
    public Vector2 _returningPoint;
    public AudioClip _audioDamage;
    public AudioClip _audioAttack;
    public AudioClip _audioSpawn;
    public AudioClip _audioDying;
    private Player player;
    private Rigidbody2D _rigidBody;
    private Animator _animator;
    private AudioSource _audio;
    private int _magicCount;

    private void Awake()
    {
        _animator = GetComponent<Animator>();
        _rigidBody = GetComponent<Rigidbody2D>();
        _audio = GetComponent<AudioSource>();
        player = FindObjectOfType<Player>();
    }

    private void Start()
    {
        // The spawn position becomes the point that the walk and return states head back to.
        _returningPoint.x = _rigidBody.GetComponent<Transform>().position.x;
        _returningPoint.y = _rigidBody.GetComponent<Transform>().position.y;
        SoundDemon(3);
        _magicCount = 0;
        barrier.SetActive(true);
    }


    private void Update()
    {
        _isGrounded = Physics2D.OverlapCircle(groundCheck.position, groundCheckRadius, groundLayer);
        // A ray cast toward the player, up to wallAware long, that hits the ground layer means
        // terrain stands in between. DemonWalk reads _isWall to stop chasing.
        if (Physics2D.Raycast(transform.position, player.transform.position - transform.position, wallAware, groundLayer))
        {
            _isWall = true;
        }
        else if (!Physics2D.Raycast(transform.position, player.transform.position - transform.position, wallAware, groundLayer))
        {
            _isWall = false;
        }

        // Only horizontal velocity is zeroed, so gravity still acts, and the magic checks below
        // are skipped while hurt or dying.
        if (_animator.GetCurrentAnimatorStateInfo(0).IsTag("Death") || _animator.GetCurrentAnimatorStateInfo(0).IsTag("Hurt"))
        {
            _rigidBody.velocity = new Vector2(0, _rigidBody.velocity.y);
            return;
        }
        // The three checks are independent, so several requests can be sent in the same frame and
        // are repeated every frame. For example, with rangeOfView 4 and rangeOfMagic 10, a
        // distance of 7 sends 6, and a distance of 3 sends 1.
        if (Vector2.Distance(player.GetPlayerPosition(), transform.position) < rangeOfMagic && Vector2.Distance(player.GetPlayerPosition(), transform.position) > rangeOfView)
        {
            gameObject.SendMessageUpwards("MagicCreate", 6);//Chispas rango lejos

        }
        if (Vector2.Distance(player.GetPlayerPosition(), gameObject.transform.position) < 3.5f)
        {
            gameObject.SendMessageUpwards("MagicCreate", 1);//Chishas cuando se acerca a 3,5f
        }
        if ((gameObject.GetComponent<DemonHealth>()._health <= gameObject.GetComponent<DemonHealth>().healthEnRage) && (Vector2.Distance(player.GetPlayerPosition(), transform.position) < rangeOfMagic))
        {
            gameObject.SendMessageUpwards("MagicCreate", 2);//Chishas cuando se pone rojo
        }
    }
    /// <summary>
    /// The x scale is negated only when the target crosses to the other side, with isFlipped
    /// recording the current facing. Walk uses the real player's horizontal distance, not target:
    /// it turns on within rangeOfView while grounded, and off when out of range, airborne or when
    /// _isWall is false.
    /// </summary>
    public void LookAtPlayer(Vector2 target)
    {
        float flipped = transform.localScale.x;

        if (transform.position.x < target.x && isFlipped == true)
        {
            isFlipped = false;
            flipped *= -1;
        }
        else if (transform.position.x > target.x && isFlipped == false)
        {
            isFlipped = true;
            flipped *= -1;
        }
        transform.localScale = new Vector3(flipped, transform.localScale.y, transform.localScale.z);
        if (Mathf.Abs(transform.position.x - player.GetPlayerPosition().x) < rangeOfView && _isGrounded == true)
        {
            _animator.SetBool("Walk", true);

        }
        else if (Mathf.Abs(transform.position.x - player.GetPlayerPosition().x) > rangeOfView || _isGrounded == false || _isWall == false)
        {
            _animator.SetBool("Walk", false);
        }
    }
    /// <summary>
    /// Codes 1 to 4 select the damage, attack, spawn and dying clips. Each one replaces the current
    /// clip, which cuts off any sound still playing, and any other code does nothing.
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
            _audio.clip = _audioSpawn;
            _audio.Play();
        }
        if (code == 4)
        {
            _audio.clip = _audioDying;
            _audio.Play();
        }
    }
    /// <summary>
    /// DemonHealth polls this every frame to decide whether to remove the demon.
    /// </summary>
    public bool GetPlayerDying()
    {
        return player.GetIsDying();
    }

}
