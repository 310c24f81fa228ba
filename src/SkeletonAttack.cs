/*
 * Skeleton attack hitbox. Touching the player deals attackDamage and knocks the player away from
 * this position. Touching a Guard collider drains _takeEnergy, sends Stunning upward and plays
 * guard sound 4.
 */
using UnityEngine;

public class SkeletonAttack : MonoBehaviour
{
    public float attackDamage;
    public float attackRange;
    public float knockBack;
    public GameObject hitbox;
    private Animator _animator;
    [SerializeField] float _takeEnergy;

    private void Awake()
    {
        _animator = GetComponent<Animator>();
    }

    void Update()
    {
        
    }
    
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (gameObject.activeSelf)
        {
            if (collision.CompareTag("Player")&&gameObject.activeSelf)
            {
                // The player is found by FindObjectOfType on each hit rather than through the
                // collider that entered.
                FindObjectOfType<Player>().GetComponent<PlayerHealth>().AddDamage(attackDamage, false);
                FindObjectOfType<Player>().GetComponent<Player>().KnockBack(knockBack, gameObject.transform.position);
            }

            if (collision.CompareTag("Guard")&&gameObject.activeSelf)
            {
                collision.SendMessageUpwards("TakeEnergy",_takeEnergy);
                gameObject.SendMessageUpwards("Stunning");
                collision.SendMessageUpwards("SoundDamage", 4);
            }
        }

    }
}
