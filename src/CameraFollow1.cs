/*
 * Centres the camera on the player in LateUpdate, after the frame's movement. At the lower edge of
 * -59.35 it clamps y, and only while clamped there does it also hold x at or above -271.97.
 */
using UnityEngine;

public class CameraFollow1 : MonoBehaviour {
    // Player's components
    public Transform player;

    private void LateUpdate() {
        // Follow player
        transform.position = new Vector3(player.position.x, player.position.y, transform.position.z);
        
        // CameraBounds
        if(transform.position.y <= -59.35f) {
            // Logic bounds
            transform.position = new Vector3(player.position.x, -59.35f, transform.position.z);
            if(transform.position.x <= -271.97f) {
                transform.position = new Vector3(-271.97f, transform.position.y, transform.position.z);
            }
        }
    }
}
