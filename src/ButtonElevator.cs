/*
 * A two-way elevator call switch. DownButton or UpButton arms it, hiding onButton and showing this
 * object's sprite. While a Player-tagged collider stays in the trigger, it shows a prompt and, on
 * matching vertical input, calls the Elevator on the elevator object. Update caches that input
 * from the Player found in Awake.
 */
using UnityEngine;

public class ButtonElevator : MonoBehaviour {
    public GameObject onButton, upMenu, downMenu, elevator;
    Player player;
    SpriteRenderer _renderer;
    float _verticalInput;
    bool _isUp, _isDown;

    void Awake() {
        
        _renderer = GetComponent<SpriteRenderer>();
        player = FindObjectOfType(typeof(Player)) as Player;
    }

    void Start() {
        
    }

    void Update() {
        // Input is refreshed only while more than one object carries the Player tag; otherwise the
        // last cached value stays in use.
        if(GameObject.FindGameObjectsWithTag("Player").Length > 1) {
            _verticalInput = player.GetVerticalInput();
        }
    }

    /// <summary>
    /// Arming with _isDown makes the trigger show upMenu and send the elevator up on positive
    /// input.
    /// </summary>
    public void DownButton() {
        onButton.SetActive(false);
        _renderer.enabled = true;
        _isDown = true;
        _isUp = false;
    }

    public void UpButton() {
        onButton.SetActive(false);
        _renderer.enabled = true;
        _isDown = false;
        _isUp = true;
    }

    void OnTriggerStay2D(Collider2D collision) {

        if(collision.CompareTag("Player") && _isUp) {
            downMenu.SetActive(true);
        }

        if (collision.CompareTag("Player") && _isDown) {
            upMenu.SetActive(true);
        }

        // Firing clears the armed flag, so each arming moves the elevator once; the switch then
        // stays idle until DownButton or UpButton is called again.
        if (collision.CompareTag("Player") && _verticalInput > 0f && _isDown) {
            onButton.SetActive(true);
            _renderer.enabled = false;
            upMenu.SetActive(false);
            downMenu.SetActive(false);
            _isDown = false;
            elevator.GetComponent<Elevator>().ElevatorUp();
        }

        if (collision.CompareTag("Player") && _verticalInput < 0f && _isUp) {
            onButton.SetActive(true);
            _renderer.enabled = false;
            upMenu.SetActive(false);
            downMenu.SetActive(false);
            _isUp = false;
            elevator.GetComponent<Elevator>().ElevatorDown();
        }

    }

    void OnTriggerExit2D(Collider2D collision) {

        if (collision.CompareTag("Player")) {
            upMenu.SetActive(false);
            downMenu.SetActive(false);
        }
    }
}
