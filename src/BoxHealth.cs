/*
 * Breakable box. Each DamageBox call lowers healthBox; the first call that reaches zero plays a
 * sound, spawns the optional chest at point, enables the break animation and destroys the box 0.3
 * seconds later.
 */
using UnityEngine;

public class BoxHealth : MonoBehaviour
{
    public int healthBox;
    public GameObject chest, point;

    Animator _animator;
    SpriteRenderer _spriteRenderer;

    AudioSource _audio;

    Collider2D _collider;

    bool _isCreating;

    private void Awake()
    {
        _audio = GetComponent<AudioSource>();
        _animator = GetComponent<Animator>();
        _spriteRenderer = GetComponent<SpriteRenderer>();
        _collider = GetComponent<Collider2D>();
    }

    void Start()
    {
        // The animator stays off until the box breaks, so the break animation plays only then.
        _animator.enabled = false;
        _isCreating = false;
    }

    public void DamageBox()
    {
        healthBox--;

        // Example: with healthBox 3, the third call breaks the box. _isCreating stops hits landing
        // in the 0.3-second delay from spawning another chest.
        if (healthBox <= 0 && _isCreating == false)
        {
            _isCreating = true;
            _audio.Play();

            // Both chest and point must be assigned for a chest to appear; without them the box
            // still breaks.
            if (chest != null && point != null)
            {
                Instantiate(chest, new Vector2(point.transform.position.x, point.transform.position.y), Quaternion.identity);
            }

            _animator.enabled = true;        

            Destroy(this.gameObject, 0.3f);
        }
    }
}
