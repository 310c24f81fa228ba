/*
 * Stationary hazard that spawns a fire ball at firePoint on a fixed repeat and damages the player,
 * or drains guard energy, for as long as either overlaps its trigger.
 */
using UnityEngine;

public class BlakcHoleEnemy : MonoBehaviour
{
    [SerializeField] private float _damage;
    [SerializeField] private float _invokingTime;
    [SerializeField] private float _repeatingTime;
    [SerializeField] private float _takeEnergy;

    public GameObject fireBall;
    public GameObject firePoint;


    // Start is called before the first frame update
    void Start()
    {
        // The first shot comes after _invokingTime seconds, then one every _repeatingTime seconds.
        InvokeRepeating("FireBall", _invokingTime, _repeatingTime);
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void FireBall()
    {
        // Each fire ball is rotated 90 degrees about z.
        Instantiate(fireBall, firePoint.transform.position, Quaternion.Euler(new Vector3(0, 0, 90)));
    }

    /// <summary>
    /// Runs on every physics step of overlap, so the damage per second depends on the fixed
    /// timestep. Example: _damage 1 with 0.02-second steps means 50 calls to AddDamage per second.
    /// </summary>
    private void OnTriggerStay2D(Collider2D collision)
    {
        if (this.gameObject.activeSelf)
        {
            if (collision.CompareTag("Player") && this.gameObject.activeSelf)
            {
                FindObjectOfType<Player>().GetComponent<PlayerHealth>().AddDamage(_damage, false);
            }

            if (collision.CompareTag("Guard") && this.gameObject.activeSelf )
            {
                collision.SendMessageUpwards("TakeEnergy", _takeEnergy);
            }

        }
    }

}
