/*
 * Reports the player to its parents: PlayerDetect each physics step while a Player-tagged collider
 * stays in the trigger, and PlayerOutSight when it leaves.
 */
using UnityEngine;

public class FireImpPlayerDetector : MonoBehaviour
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
