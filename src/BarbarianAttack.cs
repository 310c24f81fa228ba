/*
 * Resolves a swing when Attack is called. Overlap circles at hitCheck test the player's hurt layer
 * and the shield layer. A body hit deals damage, possibly critical, and knocks the player back. A
 * shield hit stuns this enemy through its parent chain, drains player energy and also knocks the
 * player back.
 */
using UnityEngine;

public class BarbarianAttack : MonoBehaviour
{
    [SerializeField] private LayerMask _hurtPlayerLayer;
    [SerializeField] private LayerMask _shieldPlayer;
    [SerializeField] private float _damage;
    [SerializeField] private float _takeEnergy;
    [SerializeField] private float _hitRadius;
    [SerializeField] private float _knockBack;
    [SerializeField] private float _criticalAttackRange;
    [SerializeField] private float _criticalHit;
    private bool _isHitPlayer;
    private bool _isHitCritical;

    public Transform hitCheck;
    public Transform floorPoint;
    public GameObject hammerDust;
    private PlayerHealth health;
    private Player player;
    private EnergyBar energy;

    private void Awake()
    {
        health = FindObjectOfType<PlayerHealth>();
        player = FindObjectOfType<Player>();
        energy = FindObjectOfType<EnergyBar>();
    }

    public void Attack()
    {
        Collider2D isHit = Physics2D.OverlapCircle(hitCheck.position, _hitRadius, _hurtPlayerLayer);
        Collider2D isShield = Physics2D.OverlapCircle(hitCheck.position, _hitRadius, _shieldPlayer);

        if (isHit != null)
        {
            _isHitCritical = false;
            float damage = _damage;
            // Random.Range with ints returns 0 to 99, so a _criticalAttackRange of 25 gives a 25%
            // chance; with _damage 10 and _criticalHit 1.5 the hit deals 15.
            if(Random.Range(0, 100) < _criticalAttackRange)
            {
                damage *= _criticalHit;
                _isHitCritical = true;
            }
            health.AddDamage(damage, _isHitCritical);
            player.KnockBack(_knockBack, gameObject.transform.position);
        }
        // Tested independently of the body hit, so a swing touching both layers applies damage and
        // stun with two knockbacks.
        if(isShield != null)
        {
            gameObject.SendMessageUpwards("Stunning");
            energy.TakeEnergy(_takeEnergy);
            player.KnockBack(_knockBack, gameObject.transform.position);
        }
    }

    /// <summary>
    /// The dust is parented to this transform, so it moves with the enemy.
    /// </summary>
    public void HammerTime()
    {
        Instantiate(hammerDust, floorPoint.position, Quaternion.identity, transform);
    }
}
