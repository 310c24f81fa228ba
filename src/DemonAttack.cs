/*
 * A demon's attack hitbox. Touching the Player-tagged collider damages PlayerHealth, possibly with
 * a critical hit, and knocks the player back. Touching a Guard-tagged collider instead drains
 * energy, stuns the demon through a message, plays a guard sound and knocks the player back.
 */
using UnityEngine;

public class DemonAttack : MonoBehaviour {
    public float attackDamage, enrageAttackDamage, knockBack;
    public Vector3 attackOffset;
    public float attackRange;
    public LayerMask attackMask;
    public GameObject hitbox;


    PlayerHealth health;
    Player player;
    EnergyBar energy;
    Animator _animator;
    bool _isHitCritical;
    float _initialDamage;

    [SerializeField]
    float _takeEnergy, _criticalHit, _criticalAttackRange;

    void Awake() {
        _animator = GetComponent<Animator>();
        health = FindObjectOfType(typeof(PlayerHealth)) as PlayerHealth;
        player = FindObjectOfType(typeof(Player)) as Player;
        energy = FindObjectOfType(typeof(EnergyBar)) as EnergyBar;
    }

    void Start() {
        // Stores the base damage so the critical multiplier can be undone after each hit.
        _initialDamage = attackDamage;
    }

    void OnTriggerEnter2D(Collider2D collision) {

        if(gameObject.activeSelf) {

            if (collision.CompareTag("Player") && gameObject.activeSelf && GameObject.FindGameObjectsWithTag("Player").Length > 1) {

                _isHitCritical = false;
                attackDamage *= 1f;

                // Random.Range with ints returns 0 to 99, so _criticalAttackRange acts as a
                // percent chance; for example, 25 with _criticalHit 1.5 turns 10 damage into 15 on
                // about a quarter of hits.
                if (Random.Range(0, 100) < _criticalAttackRange) {
                    attackDamage *= _criticalHit;
                    _isHitCritical = true;
                }

                health.AddDamage(attackDamage, _isHitCritical);
                player.KnockBack(knockBack, gameObject.transform.position);
                attackDamage = _initialDamage;
            }

            if (collision.CompareTag("Guard") && gameObject.activeSelf) {
                collision.SendMessageUpwards("TakeEnergy", _takeEnergy);
                gameObject.SendMessageUpwards("Stunning");
                collision.SendMessageUpwards("SoundDamage", 4);
                player.KnockBack(knockBack, gameObject.transform.position);
                
            }
        }
    }
}
