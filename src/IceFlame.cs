/*
 * Moves a projectile along direction at speed through its Rigidbody2D and deals damage once to an
 * Enemy it touches. On hitting an Enemy, Ground or Box it plays an impact animation, then is
 * removed. A hit disables the collider and schedules destruction after _destroyTime. Start has
 * already scheduled destruction after livingTime, so the shorter timer removes it. Its sound plays
 * only while a camera sees it.
 */
using UnityEngine;

public class IceFlame : MonoBehaviour
{
    public float speed;
    public float livingTime;
    public float damage;
    [SerializeField] private float _destroyTime;

    public Vector2 direction;

    private Rigidbody2D _rigidbody;
    private SpriteRenderer _renderer;
    private Animator _animator;
    private Collider2D _collider;

    private void Awake()
    {
        _renderer = GetComponent<SpriteRenderer>();
        _rigidbody = GetComponent<Rigidbody2D>();
        _animator = GetComponent<Animator>();
        _collider = GetComponent<Collider2D>();
    }

    private void Start()
    {
        Destroy(gameObject, livingTime);
        _animator.ResetTrigger("Impact");
        _collider.enabled = true;
    }

    private void Update()
    {
    }

    private void FixedUpdate()
    {
        // Velocity is read before speed is zeroed, so once the FireBall3-tagged state is reached
        // the projectile moves one more physics step and stops from the next one.
        Vector2 velocity = direction.normalized * speed;

        if (_animator.GetCurrentAnimatorStateInfo(0).IsTag("FireBall3"))
        {
            speed = 0;
        }

        _rigidbody.velocity = velocity;
    }


    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (gameObject.activeSelf == true)
        {
            if (collision.CompareTag("Enemy") && gameObject.activeSelf == true)
            {
                collision.SendMessageUpwards("AddDamage", damage);
                _animator.SetTrigger("Impact");
                // Turning the collider off stops further triggers during the impact delay, so one
                // projectile damages at most one enemy.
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
                _animator.SetTrigger("Impact");
                _collider.enabled = false;
                Destroy(gameObject, _destroyTime);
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
