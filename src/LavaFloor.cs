/*
 * Hurts what stays in its trigger while any Player-tagged object exists. The player takes damage
 * and a knockback from this object's position. A Guard-tagged collider gets a TakeEnergy message
 * while the player is knocked back.
 */
using UnityEngine;

public class LavaFloor : MonoBehaviour
{
    public float damage;
    [SerializeField] private float _knockBack;
    [SerializeField] private float _takeEnergy;

    private void Start()
    {
        
    }
    private void OnTriggerStay2D(Collider2D collision)//si le jugador o el guard colison con éste, aplica un da;o al jugador y al guard un takeEnergy
    {
        // The tag count skips all the work when the scene has no player, since the calls below
        // look one up.
        if (GameObject.FindGameObjectsWithTag("Player").Length != 0)
        {
            if (collision.CompareTag("Player") && gameObject.activeSelf)
            {
                // OnTriggerStay2D runs on each physics step of the overlap, so damage is requested
                // again on every step.
                FindObjectOfType<Player>().GetComponent<PlayerHealth>().AddDamage(damage, false);
                FindObjectOfType<Player>().GetComponent<Player>().KnockBack(_knockBack, gameObject.transform.position);
            }
            if (collision.CompareTag("Guard") && gameObject.activeSelf)
            {
                collision.SendMessageUpwards("TakeEnergy", _takeEnergy);
                // The guard gets the energy message, but the knockback is applied to the player.
                FindObjectOfType<Player>().GetComponent<Player>().KnockBack(_knockBack, gameObject.transform.position);
            }
        }
    }
}
