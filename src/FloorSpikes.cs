/*
 * Hurts whatever stays in the trigger, every physics step: the Player's PlayerHealth takes damage,
 * and tagged enemies get damage / damage, which is 1 for any nonzero damage.
 */
using UnityEngine;

public class FloorSpikes : MonoBehaviour
{
    public float damage;
    void OnTriggerStay2D(Collider2D collision)
    {
        if (gameObject.activeSelf == true)
        {
            if (collision.CompareTag("Player") && gameObject.activeSelf == true)
            {
                FindObjectOfType<Player>().GetComponent<PlayerHealth>().AddDamage(damage, false);
            }
            if (collision.CompareTag("Enemy") && gameObject.activeSelf == true)
            {
                collision.SendMessageUpwards("AddDamage", damage / damage);
            }
        }
    }
}
