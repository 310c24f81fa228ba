using UnityEngine;

/// <summary>
/// Test script. R, G, Y and B recolour the sprite, and the logs show that Awake runs before Start.
/// </summary>
public class ChangeColor : MonoBehaviour {
    void Awake() {
        // Logs
        Debug.Log("I'm attached as a component of an object in the Scene");
    }

    // Start is called before the first frame update
    void Start() {
        // Logs
        Debug.Log("You have just pressed PLAY BUTTON");
    }

    // Update is called once per frame
    void Update() {
        // Uses the legacy Input class, which the project's input handling setting must allow.
        // GetKeyDown is true only on the frame of the press.
        if(Input.GetKeyDown(KeyCode.R)) {
            GetComponent<SpriteRenderer>().color = Color.red;
        }

        if(Input.GetKeyDown(KeyCode.G)) {
            GetComponent<SpriteRenderer>().color = Color.green;
        }

        if(Input.GetKeyDown(KeyCode.Y)) {
            GetComponent<SpriteRenderer>().color = Color.yellow;
        }

        if(Input.GetKeyDown(KeyCode.B)) {
            GetComponent<SpriteRenderer>().color = Color.blue;
        }
    }
}
