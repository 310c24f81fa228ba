/*
 * Hides the wall's sprite while a Player-tagged collider overlaps its trigger, and shows it again
 * when one leaves.
 */
using UnityEngine;

public class FakeWall : MonoBehaviour
{
    SpriteRenderer _renderer;

    private void Awake()
    {
        _renderer = GetComponent<SpriteRenderer>();
    }

    private void Update()
    {
    }

    private void OnTriggerStay2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            // Stay repeats each physics step, so after one of two Player-tagged colliders exits,
            // the next step hides the sprite again.
            _renderer.enabled = false;
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            _renderer.enabled = true;
        }
    }
}
