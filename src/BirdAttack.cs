/*
 * Melee hit logic for the bird enemy. On trigger contact with the player it rolls for a critical
 * hit, applies the damage to PlayerHealth and knocks the player back. Contact with a guard drains
 * energy and knocks the player back instead. The player, health and energy components are looked
 * up once in Awake.
 */
using UnityEngine;

public class BirdAttack : MonoBehaviour
{
    public float attackDamage;
    public float knockBack;
    /// <summary>
    /// Base damage is captured in Start so a critical multiplier can be undone after each hit.
    /// </summary>
    float _initialDamage;

    bool _isHitCritical;

    PlayerHealth health;
    Player player;

    EnergyBar energy;

    [SerializeField] private float _takeEnergy;
    [SerializeField] private float _criticalHit;
    [SerializeField] private float _criticalAttackRange;

    private void Awake()
    {
        health = FindObjectOfType<PlayerHealth>();
        player = FindObjectOfType<Player>();
        energy = FindObjectOfType<EnergyBar>();
    }

    // Start is called before the first frame update
    void Start()
    {
        _initialDamage = attackDamage;
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(this.gameObject.activeSelf)
        {
            // Player hits count only while more than one Player-tagged object exists.
            if (collision.CompareTag("Player") && this.gameObject.activeSelf && (GameObject.FindGameObjectsWithTag("Player")).Length > 1)
            {
                _isHitCritical = false;

                attackDamage *= 1;

                // Random.Range with ints returns 0 to 99, so _criticalAttackRange acts as a
                // percent chance. Example: 25 gives a 25 percent chance, and with base damage 10
                // and _criticalHit 1.5 the hit deals 15.
                if (Random.Range(0, 100) < _criticalAttackRange)
                {
                    attackDamage *= _criticalHit;
                    _isHitCritical = true;
                }

                health.AddDamage(attackDamage, _isHitCritical);
                player.KnockBack(knockBack, gameObject.transform.position);

                // Restores the base value so a critical multiplier never carries into the next
                // hit.
                attackDamage = _initialDamage;

            }

            // The guard path deals no health damage. It sends TakeEnergy to the guard collider's
            // object and its parents.
            if (collision.CompareTag("Guard") && this.gameObject.activeSelf )
            {
                collision.SendMessageUpwards("TakeEnergy", _takeEnergy);
                player.KnockBack(knockBack, gameObject.transform.position);
            }

        }
    }
}
