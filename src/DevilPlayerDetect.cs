using UnityEngine;

/// <summary>
/// Passes shadow and detection state to the parent devil by message each frame.
/// </summary>
public class DevilPlayerDetect : MonoBehaviour
{
    private bool _inShadow;
    private Player player;




    private void Awake()
    {
        player = FindObjectOfType<Player>();
    }


    void Update()
    {
        // If the player has not died then continue 
        if (!player.GetIsDying())
        {
            // Gets a value that manage the player inside the shadows to throw a different message to the enemy
            _inShadow = player.GetInShadow();

            if (_inShadow == true)
            {
                gameObject.SendMessageUpwards("Blinding");
            }
            else
            {
                gameObject.SendMessageUpwards("Sighting");
            }
        }
    }



    // Method that if the player stays in the trigger and is not in the shadows then send the message to the devilMove script to manage the player detected
    private void OnTriggerStay2D(Collider2D collision)
    {
        // Uses the shadow value from the last Update, so a player hidden in shadow is never
        // detected even inside the trigger.
        if (collision.CompareTag("Player") && _inShadow != true)
        {
            if (gameObject != null)
            {
                gameObject.SendMessageUpwards("PlayerDetect");
            }
        }
    }



    // Method that if the player exits the trigger then send the message to the devilMove script to manage the player not detected
    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            if (gameObject != null)
            {
                gameObject.SendMessageUpwards("PlayerOutSight");
            }
        }
    }
}
