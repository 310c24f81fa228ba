/*
 * Deals the archer's hit when Attack is called. Two circles of _hitRadius around hitCheck are
 * tested, one against the player's hurt layer and one against the shield layer. A body hit sends
 * damage, possibly critical, to the PlayerHealth found in Awake. A shield hit drains energy
 * through EnergyBar. Both kinds of hit knock the player back.
 */
using UnityEngine;

public class HumanArcherAttack : MonoBehaviour
{
    [SerializeField] private LayerMask _hurtPlayerLayer;
    [SerializeField] private LayerMask _shieldPlayer;

    [SerializeField] private float _damage;
    [SerializeField] private float _takeEnergy;
    [SerializeField] private float _hitRadius;
    [SerializeField] private float _knockBack;
    [SerializeField] private float _criticalHit;
    [SerializeField] private float _criticalAttackRange;

    private bool _isHitPlayer;
    private bool _isHitCritical;
    /// <summary>
    /// Base damage saved in Start so _damage can be restored after a critical multiplier.
    /// </summary>
    private float _initialDamage;

    private PlayerHealth health;
    private Player player;
    private EnergyBar energy;

    public Transform hitCheck;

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
        Collider2D hitPlayer = Physics2D.OverlapCircle(hitCheck.position, _hitRadius, _hurtPlayerLayer);
        Collider2D hitShield = Physics2D.OverlapCircle(hitCheck.position, _hitRadius, _shieldPlayer);

        if (hitPlayer != null)
        {
            _isHitCritical = false;
            _damage *= 1;

            // Random.Range with ints excludes the maximum and gives 0 to 99, so
            // _criticalAttackRange is a percent chance; with 25, only the values 0 to 24 pass.
            if (Random.Range(0, 100) < _criticalAttackRange)
            {
                _damage *= _criticalHit;
                _isHitCritical = true;
            }

            health.AddDamage(_damage, _isHitCritical);
            player.KnockBack(_knockBack, gameObject.transform.position);
            // With _damage 10 and _criticalHit 2, 20 was sent; this resets it to 10 for the next
            // call.
            _damage = _initialDamage;
        }

        // This is checked separately from the body hit, so overlapping both layers applies damage,
        // energy drain and two knockbacks.
        if (hitShield != null)
        {
            energy.TakeEnergy(_takeEnergy);
            player.KnockBack(_knockBack, gameObject.transform.position);
        }
    }
}
