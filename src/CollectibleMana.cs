using UnityEngine;

/// <summary>
/// Mana pickup. It sends healthRecovery as AddMana and stays 2 s hidden so its sound can play.
/// </summary>
public class CollectibleMana : MonoBehaviour {
    // Variables 
    public int healthRecovery;

    // Game object
    public GameObject lightningParticles;
    public GameObject burstParticles;

    // Sprites renderer
    private AudioSource _audio;
    private SpriteRenderer _renderer;
    private Collider2D _collider;

    private void Awake() {
        _renderer = GetComponent<SpriteRenderer>();
        _collider = GetComponent<Collider2D>();

        // lightningParticles must be assigned, because it is used in Awake.
        lightningParticles.SetActive(true);
        _audio = GetComponent<AudioSource>();
    }

    private void OnTriggerEnter2D(Collider2D collision) {
        if(collision.CompareTag("Player")) {
            // Disabled first so overlapping contacts give only one pickup.
            _collider.enabled = false;
            _renderer.enabled = false;
            lightningParticles.SetActive(false);
            _audio.Play();

            // Needs a receiver on the player or its parents, or the message logs an error.
            collision.SendMessageUpwards("AddMana", healthRecovery);

            // Destroy after 2 seconds
            Destroy(gameObject, 2f);
        }
    }
}
