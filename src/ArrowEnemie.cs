/*
 * Moves an arrow at a fixed speed along direction each physics step and resolves its first trigger
 * hit. A player hit deals damage and knockback, a guard hit drains energy and knocks the player
 * back, and ground contact destroys the arrow. Its audio plays only while it is on screen.
 */
using UnityEngine;

public class ArrowEnemie : MonoBehaviour
{
    public float damage;
    public float speed;
    public float knockBack;
    public Vector2 direction;
    [SerializeField] private float _takeEnergy;

    private Rigidbody2D _rigidbody;

    private void Start()
    {
        _rigidbody = GetComponent<Rigidbody2D>();
    }
    private void FixedUpdate()
    {
        // Normalizing makes speed the exact magnitude: direction (3, 4) with speed 2 gives
        // velocity (1.2, 1.6).
        Vector2 velocity = direction.normalized * speed;
        _rigidbody.velocity = velocity;

    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (gameObject.activeSelf)
        {
            // Damage is applied only when more than one Player-tagged object exists.
            if (collision.CompareTag("Player") && GameObject.FindGameObjectsWithTag("Player").Length > 1)
            {
                FindObjectOfType<Player>().GetComponent<PlayerHealth>().AddDamage(damage, false);
                FindObjectOfType<Player>().GetComponent<Player>().KnockBack(knockBack, gameObject.transform.position);
                Destroy(gameObject);
            }
            if (collision.CompareTag("Guard") && gameObject.activeSelf)
            {
                // The guard loses _takeEnergy through TakeEnergy, sent to the guard and its
                // parents.
                collision.SendMessageUpwards("TakeEnergy", _takeEnergy);
                FindObjectOfType<Player>().GetComponent<Player>().KnockBack(knockBack, gameObject.transform.position);
                Destroy(gameObject);
            }
            if (collision.CompareTag("Ground") && gameObject.activeSelf)
            {
                Destroy(gameObject);
            }
        }
    }

    public void Destroy()
    {
        Destroy(gameObject);
    }
    /// <summary>
    /// Stopping and restarting the sound on visibility limits it to arrows on screen.
    /// </summary>
    private void OnBecameInvisible()
    {
        GetComponent<AudioSource>().Stop();
    }
    private void OnBecameVisible()
    {
        GetComponent<AudioSource>().Play();
    }
}
