/*
 * Deals a melee hit around hitCheck. A player in the hurt layer within _hitRadius loses health,
 * possibly from a critical hit, while a player in the shield layer loses energy; both cases knock
 * the player back from this enemy's position.
 */
using UnityEngine;

public class FireImpAttack : MonoBehaviour
{
    [SerializeField] private LayerMask _hurtPlayerLayer;
    [SerializeField] private LayerMask _shieldPlayer;
    [SerializeField] private float _damage;
    [SerializeField] private float _takeEnergy;
    [SerializeField] private float _hitRadius;
    [SerializeField] private float _knockBack;
    [SerializeField] private float _criticalHit;
    [SerializeField] private float _criticalAttackRange;
    public Transform hitCheck;

    private bool _isHitPlayer;
    private bool _isHitCritical;
    private float _initialDamage;
    private PlayerHealth health;
    private Player player;
    private EnergyBar energy;

    private void Awake()
    {
        health = FindObjectOfType<PlayerHealth>();
        player = FindObjectOfType<Player>();
        energy = FindObjectOfType<EnergyBar>();
    }
    private void Start()
    {
        _initialDamage = _damage;
    }
    public void Attack()
    {
        Collider2D hurtPlayer = Physics2D.OverlapCircle(hitCheck.position, _hitRadius, _hurtPlayerLayer);
        // The two checks are independent, so one call can both damage and drain energy.
        Collider2D shieldPlayer = Physics2D.OverlapCircle(hitCheck.position, _hitRadius, _shieldPlayer);
        if (hurtPlayer != null)
        {
            _isHitCritical = false;
            _damage *= 1f;
            // Random.Range with ints returns 0 to 99, so _criticalAttackRange acts as a percent
            // chance; _criticalHit then multiplies, e.g. 10 damage x 1.5 = 15.
            if (Random.Range(0, 100) < _criticalAttackRange)
            {
                _damage *= _criticalHit;
                _isHitCritical = true;
            }
            health.AddDamage(_damage, _isHitCritical);
            player.KnockBack(_knockBack, gameObject.transform.position);
            // Restores the base damage so a critical multiplier does not carry into the next hit.
            _damage = _initialDamage;
        }
        if (shieldPlayer != null)
        {
            energy.TakeEnergy(_takeEnergy);
            player.KnockBack(_knockBack, gameObject.transform.position);

        }
    }
}
