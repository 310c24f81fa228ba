/*
 * A one-shot trap trigger that closes a barrier. When a Player-tagged collider enters, it turns
 * the barrier on and disables its own collider. If no Player-tagged object is left in the scene,
 * Update reopens the barrier and re-arms the trigger.
 */
using UnityEngine;

public class ActivateDoor : MonoBehaviour {
    // Game object
    public GameObject barrier;

    // Capsule collider
    private Collider2D _collider;

    private void Awake() {
        _collider = GetComponent<Collider2D>();
    }

    // Start is called before the first frame update
    void Start() {
        _collider.enabled = true;
        barrier.SetActive(false);
    }    
        
    private void Update() {
        if(GameObject.FindGameObjectsWithTag("Player").Length < 1) {
            barrier.SetActive(false);
            _collider.enabled = true;
        }
    }

    private void OnTriggerEnter2D(Collider2D collision) {
        if(collision.CompareTag("Player") && gameObject.activeSelf) {
            barrier.SetActive(true);
            _collider.enabled = false;
        }
    }
}
