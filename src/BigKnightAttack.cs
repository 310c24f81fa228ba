using UnityEngine;

/// <summary>
/// Knight hitbox: damages and knocks back the player by message, and stuns on a guard hit.
/// </summary>
public class BigKnightAttack : MonoBehaviour
{
    public float attackDamage, knockBack, attackRange;
    public GameObject hitbox;
    private Animator _animator;
    [SerializeField] private float _takeEnergy;

    
    private void Awake()
    {
        _animator = GetComponent<Animator>();
    }
    private void Update()
    {
        

    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (gameObject.activeSelf)
        {
            if (collision.CompareTag("Player") && gameObject.activeSelf)
        {
            // Sent upwards from the collider, so the receiver must sit on it or a parent.
            collision.SendMessageUpwards("AddDamage", attackDamage);
            collision.SendMessageUpwards("KnockBack", knockBack);
        }
        if (collision.CompareTag("Guard") && gameObject.activeSelf)
         {
                
                // A guard hit drains energy and plays sound code 4 instead of dealing damage.
                collision.SendMessageUpwards("TakeEnergy", _takeEnergy);
                gameObject.SendMessageUpwards("Stunning");
                collision.SendMessageUpwards("SoundDamage", 4);
               
            }
        }
    }
}
