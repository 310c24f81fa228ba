/*
 * Shows a room's content while a Player-tagged collider is inside this trigger and hides it when
 * the collider leaves. Enter and exit only act when more than one Player-tagged object exists and
 * roomActive is set. When no Player-tagged object exists at all, Update turns off both the virtual
 * camera and the room.
 */
using UnityEngine;

public class CameraController : MonoBehaviour {
    // Game object
    public GameObject virtualCamera;
    public GameObject roomActive;

    // Bool variable
    private bool _isPlayer;

    // Start is called before the first frame update
    void Start() {
        _isPlayer = true;
    }

    // Update is called once per frame
    void Update() {
        if(GameObject.FindGameObjectsWithTag("Player").Length < 1) {
            virtualCamera.SetActive(false);
            roomActive.SetActive(false);
        }

        if(GameObject.FindGameObjectsWithTag("Player").Length > 1) {
            _isPlayer = true;
        }
    }

    private void OnTriggerEnter2D(Collider2D collision) {
        if(GameObject.FindGameObjectsWithTag("Player").Length > 1 && roomActive != null) {
            if(collision.CompareTag("Player")) {
                roomActive.SetActive(true);
            }
        }
    }

    private void OnTriggerExit2D(Collider2D collision) {
        if(GameObject.FindGameObjectsWithTag("Player").Length > 1 && roomActive != null) {
            if(collision.CompareTag("Player")) {
                roomActive.SetActive(false);
            } 
        }
    }
}
