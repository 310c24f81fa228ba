/*
 * Damage trigger for an enemy attack. Hitting the Player tag deals attackDamage, which is
 * sometimes critical, and knocks the player back from this object's position. Hitting a Guard tag
 * drains energy through TakeEnergy and knocks the player back without damage.
 */
using UnityEngine;

public class ShadowAttack : MonoBehaviour
{
    [SerializeField] private float _takeEnergy;
    [SerializeField] private float _criticalHit;
    [SerializeField] private float _criticalAttackRange;

    public float attackDamage;
    public float knockBack;

    private PlayerHealth health;
    private Player player;
    private EnergyBar energy;

    private bool _isHitCritical;

    private float _initialDamage;

    private void Awake()
    {
        health = FindObjectOfType<PlayerHealth>();
        player = FindObjectOfType<Player>();
        energy = FindObjectOfType<EnergyBar>();
    }

    private void Start()
    {
        _initialDamage = attackDamage;
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(this.gameObject.activeSelf)
        {
            if(collision.CompareTag("Player") && this.gameObject.activeSelf && GameObject.FindGameObjectsWithTag("Player").Length > 0)
            {
                _isHitCritical = false;
                attackDamage *= 1f;
                //Critical hit
                if(Random.Range(0, 100) < _criticalAttackRange)
                {
                    attackDamage = attackDamage * _criticalHit;
                    _isHitCritical = true;
                }

                health.AddDamage(attackDamage, _isHitCritical);
                player.KnockBack(knockBack, new Vector2(this.gameObject.transform.position.x, this.gameObject.transform.position.y));
                // Restoring the start value keeps a critical multiplier from carrying into the
                // next hit.
                attackDamage = _initialDamage;
            }
            if(collision.CompareTag("Guard") && this.gameObject.activeSelf && GameObject.FindGameObjectsWithTag("Player").Length > 0)
            {
                collision.SendMessageUpwards("TakeEnergy", _takeEnergy);
                player.KnockBack(knockBack, new Vector2(this.gameObject.transform.position.x, this.gameObject.transform.position.y));
            }
        }
    }
}
