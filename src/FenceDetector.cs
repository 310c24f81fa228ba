using UnityEngine;

/// <summary>
/// Sets the player's movement value to 15 while on the fence and back to 5 on leaving.
/// </summary>
public class FenceDetector : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
    }


    // When the player walks over the sprite trigger it will give the amount of feedback for the player
    // to acknowledge that its on top of a fence and be carefull with his movement on top of the platform
    //15 amount to let the player in the trigger to move left or right but decreases his movement if get out
    private void OnTriggerStay2D(Collider2D collision)
    {
        // Sent every physics step while inside, so the value stays at 15 as long as the player
        // overlaps.
        if (collision.CompareTag("Player"))
        {
            collision.SendMessageUpwards("BootsMaster", 15);
        }
    }


    // Reset the amount of movement of the player when exits the fence
    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            collision.SendMessageUpwards("BootsMaster", 5);
        }
    }
}
