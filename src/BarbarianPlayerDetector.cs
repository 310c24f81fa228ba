/*
 * Relays the player's presence in this trigger to the movement script by name: PlayerDetect on
 * each physics step of overlap, and PlayerOutSight on exit.
 */
using UnityEngine;

public class BarbarianPlayerDetector : MonoBehaviour
{
    private void OnTriggerStay2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            gameObject.SendMessageUpwards("PlayerDetect");
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            gameObject.SendMessageUpwards("PlayerOutSight");
        }
    }
}
