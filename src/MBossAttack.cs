/*
 * Applies a boss's melee hit through a trigger. A collider tagged Player takes health damage, with
 * a chance of a critical multiplier, and is knocked back. A collider tagged Guard instead loses
 * energy, plays a sound through SoundDamage and knocks the player back, and this boss's Hurt
 * trigger is set.
 */
using System.Collections; //<--- This is the code that allows me to use enumerators.
using UnityEngine;

public class MBossAttack : MonoBehaviour
{
    public float attackDamage;
    public float enrageAttackDamage;
    public float knockBack;

    public Vector3 attackOffset;
    public float attackRange;
    public LayerMask attackMask;

    public GameObject hitbox;
        
    private PlayerHealth health;
    private Player player;
    private EnergyBar energy;
    private Animator _animator;
    private bool _isHitCritical;
    private float _initialDamage;

    [SerializeField]
    private float _takeEnergy;
    [SerializeField]
    private float _criticalHit; //how much the damage is going to be increased for the critical hit
    [SerializeField]
    private float _criticalAttackRange; //how often it will occur a critical hit

    private void Awake()
    {
        _animator = GetComponent<Animator>();
        health = FindObjectOfType<PlayerHealth>();
        player = FindObjectOfType<Player>();
        energy = FindObjectOfType<EnergyBar>();
    }
    private void Start()
    {
        // Keeps the base damage so each hit starts from the same value.
        _initialDamage = attackDamage;
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        //Player
        if (gameObject.activeSelf)
        {
            if (collision.CompareTag("Player") && gameObject.activeSelf && 
            GameObject.FindGameObjectsWithTag("Player").Length != 0)
            {
                _isHitCritical = false;
                attackDamage = attackDamage * 1f; //Value for the level 1
                // Int Random.Range gives 0 to 99, so _criticalAttackRange works as a percent: at
                // 10, one roll in ten multiplies attackDamage by _criticalHit.
                if (Random.Range(0, 100) < _criticalAttackRange)
                {
                    attackDamage *= _criticalHit;
                    _isHitCritical = true;
                }
                health.AddDamage(attackDamage, _isHitCritical);
                player.KnockBack(knockBack, gameObject.transform.position);
                // Resetting after the hit stops a critical multiplier from compounding on later
                // hits.
                attackDamage = _initialDamage;
            }

            if (collision.CompareTag("Guard") && gameObject.activeSelf &&
            GameObject.FindGameObjectsWithTag("Player").Length != 0)
            {
                collision.SendMessageUpwards("TakeEnergy", _takeEnergy);
                // A blocked hit makes the boss play its Hurt animation.
                _animator.SetTrigger("Hurt");
                collision.SendMessageUpwards("SoundDamage", 4);
                player.KnockBack(knockBack, gameObject.transform.position);
            }
        }        
    }
}
