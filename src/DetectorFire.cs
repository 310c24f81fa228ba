using UnityEngine;

public class DetectorFire : MonoBehaviour {
    // Bool variables
    private bool _isActive;

    // Start is called before the first frame update
    void Start() {
        _isActive = false;
    }

    // Update is called once per frame
    void Update() {
        if(_isActive) {
            // Searches the scene for a WildFire every frame while active.
            FindObjectOfType<WildFire>().NewInitialPosition();
        }
    }

    private void OnTriggerStay2D(Collider2D collision) {
        // "DigitalVertical" must be defined in the legacy Input Manager, or GetAxis throws.
        if(collision.CompareTag("Player")) {
            // Movement up
            float verticalInput = Input.GetAxis("DigitalVertical");
        }
    }
}
