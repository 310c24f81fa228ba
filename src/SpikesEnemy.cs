/*
 * A short-lived spike hazard destroys itself livingTime seconds after it starts. On trigger entry
 * it damages and knocks back the player, or drains energy from a guard. Player, health and energy
 * references are looked up once in Awake, so they point to the instances that existed when the
 * spike was created. Its audio plays only while a camera can see it.
 */
using UnityEngine;

public class SpikesEnemy : MonoBehaviour
{
    [Header("Damage Variables")]
    public float livingTime;
    public float damage;

    [SerializeField]
    private float _knockBack;
    [SerializeField]
    private float _takeEnergy;

    private PlayerHealth health;
    private Player player;
    private EnergyBar energy;
    private SpriteRenderer _renderer;
    private Animator _animator;
    private AudioSource _audioSource;

    private void Awake()
    {
        _renderer = GetComponent<SpriteRenderer>();
        _animator = GetComponent<Animator>();
        _audioSource = GetComponent<AudioSource>();
        health = FindObjectOfType<PlayerHealth>();
        player = FindObjectOfType<Player>();
        energy = FindObjectOfType<EnergyBar>();
    }
    // Start is called before the first frame update
    void Start()
    {
        // Scheduling from Start makes the lifetime count from the object's first frame.
        Destroy(gameObject, livingTime);
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Fires once per collider entry; staying inside does not repeat the hit.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (gameObject.activeSelf)
        {
            if (collision.CompareTag("Player") && gameObject.activeSelf && GameObject.FindGameObjectsWithTag("Player").Length != 0)
            {
                // Non-critical damage, with knockback directed away from the spike.
                health.AddDamage(damage, false);
                player.KnockBack(_knockBack, gameObject.transform.position);
            }
            if (collision.CompareTag("Guard") && gameObject.activeSelf && GameObject.FindGameObjectsWithTag("Player").Length != 0)
            {
                // The guard loses energy by message, while the knockback goes to the Player cached
                // in Awake.
                collision.SendMessageUpwards("TakeEnergy", _takeEnergy);
                player.KnockBack(_knockBack, gameObject.transform.position);
            }
        }
    }

    private void OnBecameVisible()
    {
        _audioSource.Play();
    }

    private void OnBecameInvisible()
    {
        _audioSource.Stop();
    }
}
