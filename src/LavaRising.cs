/*
 * Moves a hazard at a fixed velocity for a limited time. It hurts and knocks back the player while
 * overlapping them, and when selector is 1 it also damages enemies and drains guards' energy.
 * Entering view starts its sound, camera shake and gamepad vibration, and leaving view stops them.
 */
using UnityEngine;

public class LavaRising : MonoBehaviour
{
    private Rigidbody2D _rigidbody;
    [SerializeField] private float _takeEnergy;
    public float speed;
    public float livingTime;
    public float damage;
    public float knockBack;
    public float selector;

    public Vector2 direction;


    private void Start()
    {
        _rigidbody = gameObject.GetComponent<Rigidbody2D>();

        // Removal is scheduled livingTime seconds ahead, so a livingTime of 8 destroys the object
        // 8 seconds after Start.
        Destroy(gameObject, livingTime);
    }
    private void Update()
    {
        // Velocity is overwritten every frame, so collisions deflect it for at most a frame;
        // direction (0,1) with speed 2 rises 2 units per second.
        _rigidbody.velocity = direction * speed;
    }

    /// <summary>
    /// Fires on every physics step while overlapping, so damage and knockback repeat for as long as
    /// contact lasts.
    /// </summary>
    private void OnTriggerStay2D(Collider2D collision)
    {
        if(GameObject.FindGameObjectsWithTag("Player").Length != 0)
        {
            if (collision.CompareTag("Player") && gameObject.activeSelf)
            {
                FindObjectOfType<Player>().GetComponent<PlayerHealth>().AddDamage(damage, false);
                FindObjectOfType<Player>().GetComponent<Player>().KnockBack(knockBack, gameObject.transform.position);
            }
            // selector must equal exactly 1 for enemies and guards to be affected.
            if ((collision.CompareTag("Enemy")) && gameObject.activeSelf == true && selector == 1)
            {
                collision.SendMessageUpwards("AddDamage", damage);
            }
            if ((collision.CompareTag("Guard")) && gameObject.activeSelf == true && selector == 1)
            {
                // The guard loses energy, but the knockback is applied to the Player found in the
                // scene, pushed away from this object's position.
                collision.SendMessageUpwards("TakeEnergy", _takeEnergy);
                FindObjectOfType<Player>().GetComponent<Player>().KnockBack(knockBack, gameObject.transform.position);

            }
        }        
    }
    private void OnBecameInvisible()
    {
        GetComponent<AudioSource>().Stop();
        CineMachineScript.Instance.CameraShake(0, 0);
        Hinput.gamepad[0].StopVibration();

    }
    private void OnBecameVisible()
    {
        GetComponent<AudioSource>().Play();

        CineMachineScript.Instance.CameraShake(0.5f, 10);
        Hinput.gamepad[0].Vibrate(0.1f, 0.1f, 10f);

    }
}
