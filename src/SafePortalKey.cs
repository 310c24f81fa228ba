/*
 * Sends this key's _selector to the SafePortalSystem when the player stands in the trigger and
 * presses up. _reading latches after one send and clears only when the player leaves, so each
 * visit enters one value.
 */
using UnityEngine;

public class SafePortalKey : MonoBehaviour
{
    [SerializeField] int _selector;

    private Player player;
    private float _verticalInput;
    private bool _reading;

    private void Awake()
    {
        player = FindObjectOfType<Player>();
    }
    private void Start()
    {
        _reading = false;
    }
    private void Update()
    {
        if (GameObject.FindGameObjectsWithTag("Player").Length > 1)
        {
            _verticalInput = player.GetVerticalInput();
        }
    }

    private void OnTriggerStay2D(Collider2D collision)
    {
        if (collision.CompareTag("Player") && !_reading && _verticalInput > 0)
        {
            _reading = true;
            FindObjectOfType<SafePortalSystem>().SafeSystem(_selector);
        }
    }
    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.CompareTag("Player") && _reading)
        {
            _reading = false;
        }
    }
}
