/*
 * Applies sword damage when a collider leaves this trigger while the animator's base layer is in a
 * state tagged "Attack". LateUpdate samples that tag each frame into _isAttacking, and
 * OnTriggerExit2D reads it. An Enemy gets a critical roll and a scaled "AddDamage" message, and
 * the damage then resets. Ground gets a spark effect and sound code 4. Box is hit whether or not
 * an attack is playing. PlayerAttackStrong reads multiplier, criticalHit and criticalAttackRange
 * from this component every frame.
 */
using UnityEngine;

public class PlayerAttack : MonoBehaviour
{
    float _initialDamage;
    bool _isAttacking;
    bool _isHitCritical;
    Vector2 _effectPosition;
    Animator _animator;
    [SerializeField]float _damage;
    public int multiplier;
    public int criticalHit;
    public int criticalAttackRange;
    public bool swordUp;    
    public Transform effectPoint;
    public GameObject hitEffect;
    public GameObject hitGround;
    public GameObject hitBox;

    private void Awake()
    {
        _animator = GetComponent<Animator>();
    }
    void Start()
    {        
        multiplier = 1;
        swordUp = false;
        _isHitCritical = false;
        // Keeps the inspector damage so each hit can restore it after critical scaling.
        _initialDamage = _damage;
    }    
    void LateUpdate()
    {
        if (_animator.GetCurrentAnimatorStateInfo(0).IsTag("Attack"))
            _isAttacking = true;
        else
            _isAttacking = false;
    }
    /// <summary>
    /// Each call raises the multiplier by one. After two calls it is 3, so a 10-damage hit sends
    /// 30.
    /// </summary>
    public void AddEffectDamage()
    {
        multiplier++;
        gameObject.SendMessageUpwards("SwordUpIcon");
        swordUp = true;
    }
    private void OnTriggerExit2D(Collider2D collision)
    {
        if (_isAttacking)
        {
            if (collision.CompareTag("Enemy"))
            {
                _isHitCritical = false;
                _damage *= 1;
                // Random.Range with ints excludes the upper bound, so the roll is 0 to 99 and
                // criticalAttackRange acts as a percentage. 25 crits about a quarter of the time,
                // 0 never crits, and 100 or more always crits.
                if (Random.Range(0, 100) < criticalAttackRange)
                {
                    _damage *= criticalHit;
                    _isHitCritical = true;
                }                
                // With _damage 10, criticalHit 2 on a crit and multiplier 3, the value sent is 10
                // * 2 * 3 = 60.
                collision.SendMessageUpwards("AddDamage",_damage * multiplier);
                // Restoring here stops a critical factor from compounding into the next hit.
                _damage = _initialDamage;
                if (hitEffect != null)
                {
                    _effectPosition = collision.ClosestPoint(collision.transform.position);
                    // Parented to this object, so the effect follows the player's sword.
                    Instantiate(hitEffect, _effectPosition, Quaternion.identity, transform);
                }
            }
            if (collision.CompareTag("Ground"))
            {
                // Ground sparks are placed at the surface point nearest effectPoint rather than at
                // the ground's own origin.
                _effectPosition = collision.ClosestPoint(effectPoint.position);
                if (hitGround != null)
                {
                    Instantiate(hitGround, _effectPosition, Quaternion.identity, transform);
                    gameObject.SendMessageUpwards("SoundDamage",4);
                }
            }
        }
        // Box hits skip the _isAttacking check, so any exit by a Box while this object is active
        // damages it.
        if (collision.CompareTag("Box")&& gameObject.activeSelf==true)
        {
            collision.SendMessageUpwards("DamageBox");
            if (hitBox != null)
            {
                _effectPosition = collision.ClosestPoint(collision.transform.position);
                Instantiate(hitBox, _effectPosition, Quaternion.identity, transform);
            }
        }
    }
}
