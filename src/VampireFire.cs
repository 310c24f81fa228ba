/*
 * A vampire projectile moves along direction at speed by setting Rigidbody2D velocity each physics
 * step. A hit on the player, a guard or the ground sets the Impact trigger and destroys the
 * projectile 0.3 seconds later so the impact animation can play. All hits are ignored while the
 * player is dying. The public Destroy removes the object immediately.
 */
using UnityEngine;

public class VampireFire : MonoBehaviour
{
    [Header("Costume attack variable")]
    public float damage;
    public float speed;
    public float knockBack;
    public Vector2 direction;

    [SerializeField]
    private float _takeEnergy;

    private PlayerHealth health;
    private Player player;
    private EnergyBar energy;
    private Rigidbody2D _rigidbody;
    private Animator _animator;

    private void Awake()
    {
        _rigidbody = GetComponent<Rigidbody2D>();
        _animator = GetComponent<Animator>();
        health = FindObjectOfType<PlayerHealth>();
        player = FindObjectOfType<Player>();
        energy = FindObjectOfType<EnergyBar>();
    }

    // Start is called before the first frame update
    void Start()
    {
        // Clears any leftover Impact trigger so the projectile does not start in its impact
        // animation.
        _animator.ResetTrigger("Impact");
    }

    private void FixedUpdate()
    {
        // Normalizing makes the velocity's size equal speed. For example, (3,4) at speed 2 becomes
        // (1.2,1.6).
        Vector2 vertical = direction.normalized * speed;

        // Velocity is computed before speed is zeroed, so the stop takes effect on the next
        // physics step and stays for good.
        if (_animator.GetCurrentAnimatorStateInfo(0).IsTag("VampireFire2"))
        {
            speed = 0;
        }

        _rigidbody.velocity = vertical;
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        // The dying check covers every branch, including guard and ground.
        if (gameObject.activeSelf && !player.GetIsDying())
        {
            if (collision.CompareTag("Player"))
            {
                health.AddDamage(damage, false);
                player.KnockBack(knockBack, gameObject.transform.position);
                _animator.SetTrigger("Impact");
                // The 0.3 s delay gives the impact animation time to show before removal.
                Destroy(gameObject, 0.3f);
            }

            if (collision.CompareTag("Guard") && gameObject.activeSelf)
            {
                collision.SendMessageUpwards("TakeEnergy", _takeEnergy);
                player.KnockBack(knockBack, gameObject.transform.position);
                _animator.SetTrigger("Impact");
                Destroy(gameObject, 0.3f);
            }
            if (collision.CompareTag("Ground") && gameObject.activeSelf)
            {
                _animator.SetTrigger("Impact");
                Destroy(gameObject, 0.3f);
            }
        }
    }

    /// <summary>
    /// Removes the object at once, unlike the delayed Destroy calls in the hit handler.
    /// </summary>
    public void Destroy()
    {
        Destroy(gameObject);
    }
}
