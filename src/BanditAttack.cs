/*
 * Resolves one melee swing against the player. Two overlap circles at hitCheck test the player's
 * hurt layer and shield layer separately, and both can fire in one call. A hurt hit may turn
 * critical, damages the player through PlayerHealth and knocks the player back. A shield hit sends
 * "Stunning" up the hierarchy, drains energy from the EnergyBar on the player object and also
 * knocks back.
 */
using UnityEngine;

public class BanditAttack : MonoBehaviour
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
        // Keeps the Inspector damage so a critical multiplier can be undone after every hit.
        _initialDamage = _damage;
    }

    public void Attack()
    {
        Collider2D hitDetection = Physics2D.OverlapCircle(hitCheck.position, _hitRadius, _hurtPlayerLayer);
        Collider2D hitBlockPlayer = Physics2D.OverlapCircle(hitCheck.position, _hitRadius, _shieldPlayer);



        if (hitDetection != null )
        {
            _isHitCritical = false;
            _damage *= 1;
            // Integer Random.Range(0, 100) gives 0 to 99, so _criticalAttackRange works as a
            // percent: 25 passes for 0 to 24, one roll in four. With _damage 10 and _criticalHit
            // 1.5 the hit deals 15, and the reset below brings it back to 10.
            if (Random.Range(0, 100) < _criticalAttackRange)
            {
                _damage *= _criticalHit;
                _isHitCritical = true;
            }

            health.AddDamage(_damage,_isHitCritical);
            player.KnockBack(_knockBack, gameObject.transform.position);
            _damage = _initialDamage;
        }

        if (hitBlockPlayer != null )
        {
            gameObject.SendMessageUpwards("Stunning");
            player.GetComponent<EnergyBar>().TakeEnergy(_takeEnergy);
            player.KnockBack(_knockBack, gameObject.transform.position);
        }


    }

}
