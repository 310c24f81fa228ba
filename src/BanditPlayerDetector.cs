/*
 * Forwards player contact with this trigger to the movement script by name: PlayerDetection every
 * physics step while the player overlaps, and PlayerOutSight once on exit.
 */
using UnityEngine;

public class BanditPlayerDetector : MonoBehaviour
{
    private void OnTriggerStay2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            gameObject.SendMessageUpwards("PlayerDetection");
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
