/*
 * Resolves one hound bite. Attack probes a circle of _hitRadius around hitCheck twice, once
 * against the player layer and once against the shield layer. It handles each result separately,
 * so a single call can both damage the player and drain energy.
 */
using UnityEngine;

public class HoundAttack : MonoBehaviour
{
    [SerializeField]
    private LayerMask _hurtPlayerLayer;
    [SerializeField]
    private LayerMask _shieldPlayer;
    [SerializeField]
    private float _damage;
    [SerializeField]
    private float _takeEnergy;
    [SerializeField]
    private float _hitRadius;
    [SerializeField]
    private float _knockBack;
    [SerializeField]
    private float _criticalHit;
    [SerializeField]
    private float _criticalAttackRange;

    private bool _isHitPlayer;
    private bool _isHitCritical;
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
        Collider2D hit = Physics2D.OverlapCircle(hitCheck.position, _hitRadius, _hurtPlayerLayer);
        Collider2D hitShield = Physics2D.OverlapCircle(hitCheck.position, _hitRadius, _shieldPlayer);

        //Player
        if (hit != null)
        {
            _isHitCritical = false;
            _damage *= 1f;
            // Random.Range with ints returns 0 to 99, so _criticalAttackRange acts as a percent:
            // at 20, rolls 0 to 19 are critical and _damage is multiplied by _criticalHit.
            if (Random.Range(0, 100) < _criticalAttackRange)
            {
                _damage *= _criticalHit;
                _isHitCritical = true;
            }

            health.AddDamage(_damage, _isHitCritical);
            player.KnockBack(_knockBack, gameObject.transform.position);
            // Restoring the base value keeps one critical multiplier from carrying into later
            // bites.
            _damage = _initialDamage;
        }

        //Guard
        if (hitShield != null)
        {
            // Sends Stunning up the hierarchy, where HoundMove declares a stun routine.
            gameObject.SendMessageUpwards("Stunning");
            energy.TakeEnergy(_takeEnergy);
            player.KnockBack(_knockBack, gameObject.transform.position);
        }
    }
}
