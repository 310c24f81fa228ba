/*
 * Relays player sight to the parent hound. Each frame it sends Blinding or Sighting from the
 * player's shadow state. Its trigger sends PlayerDetect while the player stays inside and is not
 * in shadow, and PlayerOutSight when the player leaves.
 */
using UnityEngine;

public class HoundPlayerDetector : MonoBehaviour
{
    private bool _inShadow;
    private Player player;    

    private void Awake()
    {
        player = FindObjectOfType<Player>();
    }

    private void Update()
    {
        // Checks only while more than one object tagged Player exists; otherwise _inShadow keeps
        // its last value.
        if (GameObject.FindGameObjectsWithTag("Player").Length > 1)
        {
            _inShadow = player.GetInShadow();

            if (_inShadow)
            {
                gameObject.SendMessageUpwards("Blinding");
            }
            else
            {
                gameObject.SendMessageUpwards("Sighting");
            }
        }        
    }
    private void OnTriggerStay2D(Collider2D collision)
    {
        //Player
        if (collision.CompareTag("Player") && !_inShadow && gameObject != null)
        {
            gameObject.SendMessageUpwards("PlayerDetect");
        }
    }
    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.CompareTag("Player") && gameObject != null)
        {
            gameObject.SendMessageUpwards("PlayerOutSight");
        }
    }
}
