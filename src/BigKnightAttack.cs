/*
 * Applies the knight's hitbox hits. A player hit deals attackDamage and knocks the player back
 * through the first Player found. A guard hit drains _takeEnergy, sends Stunning up from this
 * object, and plays sound code 4 on the guard.
 */
using UnityEngine;

/// <summary>
/// Knight hitbox: damages and knocks back the player, and stuns on a guard hit.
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
            // Player damage here is never critical; the false flag is passed each time.
            FindObjectOfType<Player>().GetComponent<PlayerHealth>().AddDamage(attackDamage, false);
            FindObjectOfType<Player>().GetComponent<Player>().KnockBack(knockBack, gameObject.transform.position);
        }
        if (collision.CompareTag("Guard") && gameObject.activeSelf)
         {
                
                collision.SendMessageUpwards("TakeEnergy", _takeEnergy);
                // Stunning is sent up from this object to whatever component defines it.
                gameObject.SendMessageUpwards("Stunning");
                collision.SendMessageUpwards("SoundDamage", 4);
               
            }
        }
    }
}
