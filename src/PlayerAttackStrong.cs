/*
 * Does the same hit handling as PlayerAttack, but keyed to the "AttackStrong" animator tag. Update
 * copies the multiplier, critical factor and critical percentage from the PlayerAttack on the same
 * GameObject every frame. Because of that, upgrades such as AddEffectDamage also apply to strong
 * attacks. LateUpdate then sets _isAttacking, which gates the Enemy and Ground branches of
 * OnTriggerExit2D. Box hits are handled even when no attack is playing.
 */
using System.Collections;
using UnityEngine;

public class PlayerAttackStrong : MonoBehaviour
{
    float _initialDamage;
    bool _isAttacking;
    bool _isHitCritical;
    Vector2 _effectPosition;
    Animator _animator;
    [SerializeField]float _damage;
    int _multiplier;
    int _criticalHit;
    int _criticalAttackRange;    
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
        _initialDamage = _damage;
    }
    private void Update()
    {
        // This needs a PlayerAttack on the same GameObject. Copying every frame keeps these values
        // in step with its changes.
        _multiplier = GetComponent<PlayerAttack>().multiplier;
        _criticalAttackRange = GetComponent<PlayerAttack>().criticalAttackRange;
        _criticalHit = GetComponent<PlayerAttack>().criticalHit;
    }    
    void LateUpdate()
    {
        if (_animator.GetCurrentAnimatorStateInfo(0).IsTag("AttackStrong"))
            _isAttacking = true;
        else 
            _isAttacking = false;
    }
    /// <summary>
    /// Shows the given object for 0.283 seconds of scaled time, then hides it.
    /// </summary>
    IEnumerator DeactiveHit(GameObject off)
    {
        off.SetActive(true);
        yield return new WaitForSeconds(0.283f);
        off.SetActive(false);        
    }
    private void OnTriggerExit2D(Collider2D collision)
    {
        if (_isAttacking)
        {
            if (collision.CompareTag("Enemy"))
            {
                _isHitCritical = false;
                _damage *= 1;
                // Same 0 to 99 roll as PlayerAttack. A _criticalAttackRange of 30 crits on rolls 0
                // through 29.
                if (Random.Range(0, 100) < _criticalAttackRange)
                {
                    _damage *= _criticalHit;
                    _isHitCritical = true;
                }                
                // With _damage 20, crit factor 2 and multiplier 2, a critical strong hit sends 80.
                collision.SendMessageUpwards("AddDamage", _damage * _multiplier);
                // Resetting keeps the critical factor from carrying into the next hit.
                _damage = _initialDamage;
                if (hitEffect != null)
                {
                    _effectPosition = collision.ClosestPoint(collision.transform.position);
                    Instantiate(hitEffect, _effectPosition, Quaternion.identity, transform);
                }
            }
            if (collision.CompareTag("Ground"))
            {
                // Ground sparks are placed at the surface point nearest effectPoint.
                _effectPosition = collision.ClosestPoint(effectPoint.position);
                if (hitGround != null)
                {
                    Instantiate(hitGround, _effectPosition, Quaternion.identity, transform);
                    gameObject.SendMessageUpwards("SoundDamage", 4);
                }
            }
        }
        // Box hits do not depend on the attack animation being active.
        if (collision.CompareTag("Box") && gameObject.activeSelf == true)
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
