/*
 * Lights a fire when a Player-tagged collider enters the trigger. The fire turns on, the dark
 * light is swapped for the bright one, and the trigger disables itself. Activate arms the trigger:
 * until it is called, Update switches the collider off every frame, so the fire cannot be lit.
 */
using UnityEngine;

public class ActivateFire : MonoBehaviour {
    // Game objects
    public GameObject fire;
    public GameObject darkLight;
    public GameObject brightLight;

    // Capsule collider
    private Collider2D _collider;

    // Variables boolean
    private bool _isActive;
    private bool _wildFire;

    private void Awake() {
        _collider = GetComponent<Collider2D>();
    }

    // Start is called before the first frame update
    private void Start() {
        _collider.enabled = true;
        darkLight.SetActive(true);
        brightLight.SetActive(false);
        fire.SetActive(false);
        _isActive = false;
        _wildFire = false;
    }

    // Update is called once per frame
    private void Update() {
        if(!_isActive) {
            _collider.enabled = false;
        }

        if(_isActive) {
            _collider.enabled = true;
        }

        // _wildFire stays true after the first lighting, so Update turns the fire back on every
        // frame even if other code hides it.
        if(_wildFire) {
            fire.SetActive(true);
        }
    }

    private void OnTriggerEnter2D(Collider2D collision) {
        if(collision.CompareTag("Player") && gameObject.activeSelf) {
            fire.SetActive(true);
            darkLight.SetActive(false);
            brightLight.SetActive(true);
            _collider.enabled = false;
            _wildFire = true;
        }
    }

    public void Activate() {
        _isActive = true;
    }
}
