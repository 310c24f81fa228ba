/*
 * Runs a melee check when Attack is called. It tests a circle around hitCheck against a
 * player-hurt layer and a shield layer, applies damage that may get a critical multiplier, and
 * knocks the player back away from this object's position.
 */
using UnityEngine;

public class BatAttack : MonoBehaviour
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

    public Transform hitCheck;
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
        // Stores the base damage so Attack can undo the critical multiplier after each hit.
        _initialDamage = _damage;
    }

    public void Attack()
    {
        Collider2D enemyHit = Physics2D.OverlapCircle(hitCheck.position, _hitRadius, _hurtPlayerLayer);
        Collider2D shield = Physics2D.OverlapCircle(hitCheck.position, _hitRadius, _shieldPlayer);

        if (enemyHit != null)
        {
            _isHitCritical = false;

            _damage *= 1;
            // The int overload of Random.Range excludes 100, so rolls run from 0 to 99. With
            // _criticalAttackRange 25 the chance is 25 percent, and base damage 10 with
            // _criticalHit 2 deals 20.
            if (Random.Range(0, 100) < _criticalAttackRange)
            {
                _damage *= _criticalHit;
                _isHitCritical = true;
            }

            health.AddDamage(_damage, _isHitCritical);
            player.KnockBack(_knockBack, gameObject.transform.position);
            _damage = _initialDamage;
        }

        // This is checked separately from the body hit, so if both layers overlap, the player
        // takes damage, loses energy and is knocked back twice in one call.
        if(shield != null)
        {
            energy.TakeEnergy(_takeEnergy);
            player.KnockBack(_knockBack, gameObject.transform.position);
        }
    }
}
