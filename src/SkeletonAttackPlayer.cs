/*
 * Range trigger for attacks: it sends AttackSkeleton upward on every physics step the player stays
 * inside, and sends DontAttackSkeleton when the player leaves.
 */
using UnityEngine;

public class SkeletonAttackPlayer : MonoBehaviour
{
    void Start()
    {
        
    }

    void Update()
    {
        
    }
    
    private void OnTriggerStay2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            gameObject.SendMessageUpwards("AttackSkeleton");
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            gameObject.SendMessageUpwards("DontAttackSkeleton");
        }
    }

}
