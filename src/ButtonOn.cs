/*
 * A lever that the Player-tagged collider flips with vertical input while it is inside the
 * trigger: up turns it on, down turns it off, and _power chooses which component on the elevator
 * object reacts. While the player stays, the trigger shows onMenu or offMenu to match the current
 * state, and it hides both when the player leaves.
 */
using UnityEngine;

public class ButtonOn : MonoBehaviour {
    public GameObject onButton, onMenu, offMenu, elevator;
    Player player;
    bool _isOn;
    [SerializeField]
    int _power;
    float _verticalInput;

    //Componentes
    SpriteRenderer _renderer;
    AudioSource _audioSource;

    void Awake() {

        _renderer = GetComponent<SpriteRenderer>();
        _audioSource = GetComponent<AudioSource>();
        player = FindObjectOfType(typeof(Player)) as Player;
    }

    void Update() {

        // Input is refreshed only while more than one object carries the Player tag.
        if (GameObject.FindGameObjectsWithTag("Player").Length > 1) {
            _verticalInput = player.GetVerticalInput();
        }
    }

    void OnTriggerStay2D(Collider2D collision) {

        if (collision.CompareTag("Player") && !_isOn) {
            offMenu.SetActive(true);
        }

        if (collision.CompareTag("Player") && _isOn) {
            onMenu.SetActive(true);
        }

        if (collision.CompareTag("Player") && _verticalInput > 0f && !_isOn) {
            _renderer.enabled = false;
            onButton.SetActive(true);
            onMenu.SetActive(true);
            offMenu.SetActive(false);
            _isOn = true;

            if(_power == 0) {
                elevator.GetComponent<Elevator>().ElevatorActive();
            }
            
            if (_power == 1) {
                elevator.GetComponent<PortalTeleporter>().Activation();
            }

            if (_power == 2) {
                elevator.GetComponent<FallenBridge>().FallingDown();
            }
        }

        // Turning off plays the AudioSource and has an action only for _power 0 and 1; for 2 it
        // just resets the lever's visuals and state.
        if (collision.CompareTag("Player") && _verticalInput < 0f && _isOn) {
            onButton.SetActive(false);
            _renderer.enabled = true;
            _audioSource.Play();
            onMenu.SetActive(false);
            _isOn = false;

            if (_power == 0) {
                elevator.GetComponent<Elevator>().ElevatorOff();
            }

            if (_power == 1) {
                elevator.GetComponent<PortalTeleporter>().Deactivation();
            }
        }

    }

    void OnTriggerExit2D(Collider2D collision) {

        if (collision.CompareTag("Player")) {
            onMenu.SetActive(false);
            offMenu.SetActive(false);
        }
    }
}
