/*
 * Relays Player-tagged colliders staying in or leaving this trigger as PlayerDetect and
 * PlayerOutSight messages to this object and its parents.
 */
using UnityEngine;

public class DragonPlayerDetector : MonoBehaviour
{
    private void OnTriggerStay2D(Collider2D collision)
    {
        if(collision.CompareTag("Player"))
        {
            gameObject.SendMessageUpwards("PlayerDetect");
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if(collision.CompareTag("Player"))
        {
            gameObject.SendMessageUpwards("PlayerOutSight");
        }
    }
}
