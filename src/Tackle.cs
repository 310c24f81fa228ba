/*
 * Runs the player's tackle. While the Animator's base-layer state has the Tackle tag, the tackle
 * effect and the light are shown at the player, and enemies leaving this trigger take damage with
 * a chance of a critical hit. Multiplier, critical chance and critical factor are copied from
 * PlayerAttack in every Update, so changes there apply from the next frame. Ground contacts spawn
 * a hit effect and request sound 4. Box contacts send DamageBox whether or not a tackle is
 * running.
 */
using System.Collections;
using UnityEngine;

public class Tackle : MonoBehaviour {
    #region Variables
    // Player's stats
    [SerializeField] private float _damage;

    private float _initialDamage;
    private bool _isAttacking;
    private bool _isHitCritical;

    private int _multiplier;
    private int _criticalHit;
    private int _criticalAttackRange;

    // Vector2 position
    private Vector2 _effectPosition;

    // Character's components
    private Animator _animator;
    private PlayerControl controls;

    // Game objects
    public Transform effectPoint;
    public GameObject tackleEffect;
    public GameObject lightEffect;
    public GameObject hitEffect;
    public GameObject hitGround;
    public GameObject hitBox;
    #endregion

    #region Unity's methods
    private void Awake() {
        _animator = GetComponent<Animator>();
        // The input actions are built in Awake because OnEnable, which runs right after Awake,
        // enables them and needs controls to exist.
        controls = new PlayerControl();
    }

    private void Start() {
        _initialDamage = _damage;
    }

    private void Update() {
        _multiplier = GetComponent<PlayerAttack>().multiplier;
        _criticalAttackRange = GetComponent<PlayerAttack>().criticalAttackRange;
        _criticalHit = GetComponent<PlayerAttack>().criticalHit;
    }

    private void LateUpdate() {
        if(_animator.GetCurrentAnimatorStateInfo(0).IsTag("Tackle")) {
            _isAttacking = true;
        } else {
            _isAttacking = false;
        }

        if(_isAttacking) {
            // The Tackle action stays enabled while the Gameplay map is on, so a new DeactiveHit
            // starts on every LateUpdate for as long as the tackle state lasts.
            if(controls.Gameplay.Tackle.enabled && tackleEffect != null) {
                StartCoroutine("DeactiveHit", tackleEffect);
            }
        }
    }

    private void TackleAction() {
        if(_isAttacking && tackleEffect != null) {
            StartCoroutine("DeactiveHit", tackleEffect);
        }
    }

    private IEnumerator DeactiveHit(GameObject off) {
        // Position Player
        off.transform.position = new Vector2(gameObject.transform.position.x, gameObject.transform.position.y);
        off.SetActive(true);
        lightEffect.SetActive(true);
        yield return new WaitForSeconds(0.1f);

        yield return new WaitForSeconds(0.25f);
        // Off object
        off.SetActive(false);
        lightEffect.SetActive(false);
        StopCoroutine("DeactiveHit");
    }
    #endregion

    #region Private methods
    // Hit's game object
    private void OnTriggerExit2D(Collider2D collision) {
        if(_isAttacking) {
            if(collision.CompareTag("Enemy")) {
                // Reset Damage Critical
                _isHitCritical = false;
                _damage = _damage * 1;

                // Added modify Damage
                if(Random.Range(0, 100) < _criticalAttackRange) {
                    _damage = _damage * _criticalHit;
                    _isHitCritical = true;
                }
                // Add damage to enemy
                collision.SendMessageUpwards("AddDamage", _damage * _multiplier);
                // Reset Damage
                _damage = _initialDamage;

                // Effect
                if(hitEffect != null) {
                    _effectPosition = collision.ClosestPoint(collision.transform.position);
                    Instantiate(hitEffect, _effectPosition, Quaternion.identity, transform);
                }
            }

            if(collision.CompareTag("Ground")) {
                // Add effect
                _effectPosition = collision.ClosestPoint(effectPoint.position);
                if(hitGround != null) {
                    // Instance of magic particle
                    Instantiate(hitGround, _effectPosition, Quaternion.identity, transform);
                    // Manage SoundManager
                    gameObject.SendMessageUpwards("SoundDamage", 4);
                }
            }
        }

        // Hit Box
        if(collision.CompareTag("Box") && gameObject.activeSelf) {
            // Send message
            collision.SendMessageUpwards("DamageBox");
            if(hitBox != null) {
                _effectPosition = collision.ClosestPoint(collision.transform.position);
                Instantiate(hitBox, _effectPosition, Quaternion.identity, transform);
            }
        }
    }
    #endregion

    #region InputSystem
    private void OnEnable() {
        controls.Gameplay.Enable();
    }

    private void OnDisable() {
        controls.Gameplay.Disable();
    }
    #endregion
}
