using UnityEngine;

/// <summary>
/// Trigger child that tells the skeleton above it to walk while the player is inside and to stop
/// when the player leaves.
/// </summary>
public class SkeletonWalkPlayer : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    private void OnTriggerStay2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            // Sent on every stay frame; the target method is found by name on this object or its
            // parents.
            gameObject.SendMessageUpwards("WalkSkeleton");
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            gameObject.SendMessageUpwards("StopSkeleton");
        }
    }
}
