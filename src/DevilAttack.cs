using System;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Melee hit check for the devil: a hit on the body damages the player, and a hit on the shield
/// costs energy and stuns the devil.
/// </summary>
public class DevilAttack : MonoBehaviour
{
    #region Variables
    [SerializeField] private LayerMask _hurtPlayerLayer;
    [SerializeField] private LayerMask _shieldPlayer;



    [SerializeField] private float _damage;
    [SerializeField] private float _takeEnergy;
    [SerializeField] private float _hitRadius;
    [SerializeField] private float _knockBack;
    [SerializeField] private float _criticalHit;
    [SerializeField] private float _criticalAttackRange;
    private float _initialDamage;


    private bool _isHitPlayer;
    private bool _isHitCritical;


    #endregion
    public Transform hitCheck;
    private PlayerHealth health;
    private Player player;
    private EnergyBar energy;



    #region Methods



    private void Start()
    {
        _initialDamage = _damage;
        health = FindObjectOfType<PlayerHealth>();
        player = FindObjectOfType<Player>();
        energy = FindObjectOfType<EnergyBar>();
    }


    public void Attack()
    {
        // Creates checks using a circles to each different layer mask of the player
        Collider2D hurtPlayer = Physics2D.OverlapCircle(hitCheck.position, _hitRadius, _hurtPlayerLayer.value);
        // Both circles are tested on each attack, so one swing can both hurt and hit the shield if
        // both layers overlap.
        Collider2D shieldPlayer = Physics2D.OverlapCircle(hitCheck.position, _hitRadius, _shieldPlayer.value);


        // Takes damage if detects the collider with the player layer, with a chance of a critical hit
        if (hurtPlayer != null)
        {
            _isHitCritical = false;
            _damage *= 1f;

            // _criticalAttackRange works as a percent chance: Range(0, 100) returns 0 to 99, so a
            // value of 20 crits on 20 of 100 rolls.
            if (UnityEngine.Random.Range(0, 100) < _criticalAttackRange)
            {
                _damage *= _criticalHit;
                _isHitCritical = true;
            }

            health.AddDamage(_damage, _isHitCritical);
            player.KnockBack(_knockBack, gameObject.transform.position);
            // Resets after a critical so the multiplier does not build up over several hits.
            _damage = _initialDamage;
        }


        // Takes energy and stuns the devil when the attack hits the shield
        if (shieldPlayer != null)
        {
            // Reaches the Stunning coroutine on DevilMove by name through the parent chain.
            gameObject.SendMessageUpwards("Stunning");
            energy.TakeEnergy(_takeEnergy);
            player.KnockBack(_knockBack, gameObject.transform.position);
        }
    }
    #endregion
}
