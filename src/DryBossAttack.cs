/*
 * Resolves one boss strike against the player, following the same flow as the bandit attack.
 * Overlap circles at hitCheck test the hurt and shield layers separately. A hurt hit may turn
 * critical, damages the player and knocks back. A shield hit sends "Stunning" up to the boss,
 * drains energy from the EnergyBar found in the scene and knocks back.
 */
using UnityEngine;

public class DryBossAttack : MonoBehaviour
{
    public Transform hitCheck;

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

    private float _initialDamage;

    private PlayerHealth health;
    private Player player;
    private EnergyBar energy;

    void Awake()
    {
        health = FindObjectOfType<PlayerHealth>();
        player = FindObjectOfType<Player>();
        energy = FindObjectOfType<EnergyBar>();

    }

    // Start is called before the first frame update
    void Start()
    {
        _initialDamage = _damage;
    }

    public void Attack()
    {
        Collider2D hitDetection = Physics2D.OverlapCircle(hitCheck.position, _hitRadius, _hurtPlayerLayer);
        Collider2D hitBlockPlayer = Physics2D.OverlapCircle(hitCheck.position, _hitRadius, _shieldPlayer);

        if (hitDetection != null)
        {
            _isHitCritical = false;
            _damage *= 1;
            // 0 to 99 compared with _criticalAttackRange: a value of 10 gives a critical on one
            // swing in ten.
            if (Random.Range(0, 100) < _criticalAttackRange)
            {
                _damage *= _criticalHit;
                _isHitCritical = true;
            }

            health.AddDamage(_damage, _isHitCritical);
            player.KnockBack(_knockBack, gameObject.transform.position);
            // Undoes any critical multiplier so the next swing starts from the value saved in
            // Start.
            _damage = _initialDamage;
        }

        if (hitBlockPlayer != null)
        {
            gameObject.SendMessageUpwards("Stunning");
            energy.TakeEnergy(_takeEnergy);
            player.KnockBack(_knockBack, gameObject.transform.position);
        }
    }
}
