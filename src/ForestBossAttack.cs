/*
 * Hits the player when this trigger touches them, with a percent-chance critical multiplier. It
 * drains energy through a TakeEnergy message when it touches a Guard-tagged collider; both cases
 * knock the player back.
 */
using UnityEngine;

public class ForestBossAttack : MonoBehaviour
{
    public float damage;
    [SerializeField] private float _takeEnergy;
    [SerializeField] private float _criticalHit;
    [SerializeField] private float _criticalAttackRange;
    public float knockBack;
    public GameObject hitbox;

    private PlayerHealth health;
    private Player player;
    private EnergyBar energy;
    private bool _isHitCritical;
    private float _initialDamage;

    private void Awake()
    {
        health = FindObjectOfType<PlayerHealth>();
        player = FindObjectOfType<Player>();
        energy = FindObjectOfType<EnergyBar>();
    }
    private void Start()
    {
        _initialDamage = damage;
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        // Counts the objects tagged Player, so a hit lands only when at least two exist in the
        // scene.
        if (collision.CompareTag("Player") && gameObject.activeSelf && GameObject.FindGameObjectsWithTag("Player").Length > 1)
        {
            _isHitCritical = false;
            damage *= 1f;
            // Rolls 0 to 99; a _criticalAttackRange of 25 crits on 25 of the 100 values.
            if (Random.Range(0,100) <_criticalAttackRange)
            {
                damage *= _criticalHit;
                _isHitCritical = true;
            }
            health.AddDamage(damage, _isHitCritical);
            player.KnockBack(knockBack, gameObject.transform.position);
            damage = _initialDamage;
        }
        if (collision.CompareTag("Guard") && gameObject.activeSelf && GameObject.FindGameObjectsWithTag("Player").Length > 1)
        {
            // TakeEnergy goes to the guard collider's object and its parents.
            collision.SendMessageUpwards("TakeEnergy",_takeEnergy);
            player.KnockBack(knockBack, gameObject.transform.position);
        }
    }
}
