/*
 * Moves a projectile at speed along direction and reacts when its trigger enters tagged colliders.
 * Start schedules destruction after livingTime. On a hit it plays the Impact animation and
 * disables its collider; for enemies and boxes it also forwards AddDamage or DamageBox up the
 * hierarchy. selector picks the variant: 0 also destroys the object _destroyTime after a hit,
 * while 1 relies on the livingTime timer and sends DamageBox to ice blocks too. Its audio plays
 * only while a camera can see it.
 */
using UnityEngine;

public class Flame : MonoBehaviour
{
    public float speed;
    public float livingTime;
    public float damage;
    public Vector2 direction;
    private Rigidbody2D _rigidbody;
    private SpriteRenderer _renderer;
    private Animator _animator;
    private Collider2D _collider;
    /// <summary>
    /// Variant switch read in OnTriggerEnter2D; any value other than 0 or 1 ignores every
    /// collision.
    /// </summary>
    [SerializeField] private int selector;
    [SerializeField] private float _destroyTime;

    void Awake()
    {
        _renderer = GetComponent<SpriteRenderer>();
        _rigidbody = GetComponent<Rigidbody2D>();
        _animator = GetComponent<Animator>();
        _collider = GetComponent<Collider2D>();
    }
    void Start()
    {
        Destroy(gameObject, livingTime);
        _animator.ResetTrigger("Impact");
        _collider.enabled = true;
    }
    void Update()
    {
    }
    private void FixedUpdate()
    {
        // Velocity is computed before speed is zeroed, so after the FireBall3 state is reached the
        // projectile keeps its old speed for one more physics step and then stops.
        Vector2 vel = direction.normalized * speed;
        if (_animator.GetCurrentAnimatorStateInfo(0).IsTag("FireBall3") == true)
        {
            speed = 0;
        }
        _rigidbody.velocity = vel;
    }
    void OnTriggerEnter2D(Collider2D collision)
    {
        if (gameObject.activeSelf == true)
        {
            if (selector == 0)
            {
                if (collision.CompareTag("Enemy") && gameObject.activeSelf == true)
                {
                    collision.SendMessageUpwards("AddDamage", damage);
                    _animator.SetTrigger("Impact");
                    // Disabling the collider keeps later contacts from registering further hits.
                    _collider.enabled = false;
                    Destroy(gameObject, _destroyTime);
                }
                if (collision.CompareTag("Ground") && gameObject.activeSelf == true)
                {
                    _animator.SetTrigger("Impact");
                    _collider.enabled = false;
                    Destroy(gameObject, _destroyTime);
                }
                if (collision.CompareTag("Box") && gameObject.activeSelf == true)
                {
                    collision.SendMessageUpwards("DamageBox");
                    _animator.SetTrigger("Impact");
                    _collider.enabled = false;
                    Destroy(gameObject, _destroyTime);
                }
                if (collision.CompareTag("IceBlock") && gameObject.activeSelf == true)
                {
                    _animator.SetTrigger("Impact");
                    _collider.enabled = false;
                    Destroy(gameObject, _destroyTime);
                }
            }
            // Variant 1 never calls Destroy here, so after an impact it lingers until the
            // livingTime timer set in Start runs out.
            if (selector == 1)
            {
                if (collision.CompareTag("Enemy") && gameObject.activeSelf == true)
                {
                    collision.SendMessageUpwards("AddDamage", damage);
                    _animator.SetTrigger("Impact");
                    _collider.enabled = false;
                }
                if (collision.CompareTag("Ground") && gameObject.activeSelf == true)
                {
                    _animator.SetTrigger("Impact");
                    _collider.enabled = false;
                }
                if (collision.CompareTag("Box") && gameObject.activeSelf == true)
                {
                    collision.SendMessageUpwards("DamageBox");
                    _animator.SetTrigger("Impact");
                    _collider.enabled = false;
                }
                if (collision.CompareTag("IceBlock") && gameObject.activeSelf == true)
                {
                    collision.SendMessageUpwards("DamageBox");
                    _animator.SetTrigger("Impact");
                    _collider.enabled = false;
                }
            }
        }
    }
    private void OnBecameInvisible()
    {
        GetComponent<AudioSource>().Stop();
    }
    private void OnBecameVisible()
    {
        GetComponent<AudioSource>().Play();
    }
}
