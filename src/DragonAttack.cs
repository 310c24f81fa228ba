/*
 * Performs one melee strike around hitCheck within _hitRadius, testing the player-hurt layer and
 * the shield layer separately. The scene's PlayerHealth, Player and EnergyBar are cached in Awake.
 * A body hit may become critical, then deals damage and knocks the player back. A shield hit sends
 * Stunning up this object's hierarchy, drains energy and knocks back. One call can trigger both
 * branches.
 */
using UnityEngine;
using TMPro;
public class DragonAttack : MonoBehaviour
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
        // Stores the base damage so a critical multiply can be undone after each hit.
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
           // The integer Random.Range returns 0 to 99, so the field works as a percent chance. A
           // value of 25 crits on rolls 0 to 24.
           if(Random.Range(0,100)<_criticalAttackRange)
           {
            _damage *= _criticalHit;
            _isHitCritical = true;
           }
           health.AddDamage(_damage, _isHitCritical);
           player.KnockBack(_knockBack, gameObject.transform.position);
           
           // Resets damage so a critical bonus does not carry into the next strike.
           _damage = _initialDamage;
           
        }

        if(hitShield != null)
        {
            
            gameObject.SendMessageUpwards("Stunning");
            energy.TakeEnergy(_takeEnergy);
            player.KnockBack(_knockBack, gameObject.transform.position);
        }
    }
}
