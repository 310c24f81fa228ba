/*
 * Applies the bear's hitbox hits. A hit on the player deals attackDamage with a chance of a
 * critical multiplier and knocks the player back. A hit on the guard drains energy, sends Stunning
 * and a sound code up the hierarchy, and knocks the player back. The Player, PlayerHealth and
 * EnergyBar references are taken once in Awake.
 */
using UnityEngine;

public class BearAttack : MonoBehaviour
{
    public float attackDamage, knockBack,attackRange;
    public GameObject hitbox;
    private PlayerHealth health;
    private Player player;
    private EnergyBar energy;
    private bool _isHitCritical;
    private float _initialDamage;
    private Animator _animator;
    [SerializeField] private float _takeEnergy, _criticalHit, _criticalAttackRange;

    private void Awake()
    {
        _animator = GetComponent<Animator>();
        

        health = FindObjectOfType<PlayerHealth>();
        player = FindObjectOfType<Player>();
        energy = FindObjectOfType<EnergyBar>();
    }
    private void Start()
    {
        // The base damage is kept so each critical multiplier can be undone after the hit.
        _initialDamage = attackDamage;
    }
    private void Update()
    {

    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (gameObject.activeSelf)
        {
            // Player damage needs more than one Player-tagged object in the scene.
            if(collision.CompareTag("Player") && gameObject.activeSelf && GameObject.FindGameObjectsWithTag("Player").Length > 1)
            {
                _isHitCritical = false;
                attackDamage *= 1;
                // Random.Range with ints returns 0 to 99, so a _criticalAttackRange of 25 gives a
                // 25 percent chance.
                if (Random.Range(0, 100) < _criticalAttackRange)
                {
                    // Example: base 10 with _criticalHit 1.5 deals 15, flagged as critical for
                    // PlayerHealth.
                    attackDamage *= _criticalHit;
                    _isHitCritical = true;
                }
                health.AddDamage(attackDamage, _isHitCritical);
                player.KnockBack(knockBack, gameObject.transform.position);
                // Restoring the base keeps critical multipliers from stacking across hits.
                attackDamage = _initialDamage;
            }
            if(collision.CompareTag("Guard") && gameObject.activeSelf)
         {
                
                collision.SendMessageUpwards("TakeEnergy", _takeEnergy);
                // Stunning travels up from the hitbox's object, where BearHealth defines it.
                gameObject.SendMessageUpwards("Stunning");
                collision.SendMessageUpwards("SoundDamage", 4);
                player.KnockBack(knockBack, gameObject.transform.position);
                
            }
        }
    }
}
