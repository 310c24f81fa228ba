/*
 * A pickup that appears after a delay. Start spawns itemEffect as a child, loops the spawn sound
 * and hides the sprite; WaitingTime shows the sprite and allows pickup one second later. A
 * Player-tagged touch then hides the pickup, plays the pick sound once, sends ObjectCapturing and
 * AddEffectDamage to the player, and shows menuPower for three seconds before the object is
 * destroyed.
 */
using System.Collections;
using UnityEngine;

public class Collectible : MonoBehaviour {
    // Variables
    public int healthRecovery;
    
    // Audio clip
    public AudioClip audioStart;
    public AudioClip audioPick;

    // Game Objects
    public GameObject menuPower;
    public GameObject itemEffect;

    // Components of object
    private AudioSource _audio;
    private SpriteRenderer _renderer;
    private Collider2D _collider;
    // Bool variable
    private bool _canCatch;

    private void Awake() {
        _renderer = GetComponent<SpriteRenderer>();
        _collider = GetComponent<Collider2D>();
        _audio = GetComponent<AudioSource>();
    }
        
    private void Start() {
        Instantiate(itemEffect, new Vector2(gameObject.transform.position.x, gameObject.transform.position.y), Quaternion.identity, transform);
        StartCoroutine("WaitingTime");
        _renderer.enabled = false;
        _canCatch = false;

        // In SoundMaster, code 1 loops audioStart and code 2 plays audioPick once; any other code
        // does nothing.
        SoundMaster(1);
    }

    private void OnTriggerEnter2D(Collider2D collision) {
        if(collision.CompareTag("Player") && _canCatch == true) {
            // The collider is turned off so the pickup fires only once. The object is kept alive
            // because DeactiveObject runs on it for the 3 s menuPower display.
            _collider.enabled = false;
            _renderer.enabled = false;
            SoundMaster(2);

            collision.SendMessageUpwards("ObjectCapturing");
            StartCoroutine("DeactiveObject");
            collision.SendMessageUpwards("AddEffectDamage");
        }
    }

    // Metodo
    private void SoundMaster(int code) {
        if(code == 1) {
            _audio.clip = audioStart;
            _audio.Play();
            _audio.loop = true;
        }

        if(code == 2) {
            _audio.clip = audioPick;
            _audio.Play();
            _audio.loop = false;
        }
    }

    private IEnumerator DeactiveObject() {
        // Game object
        menuPower.SetActive(true);

        // Wait for seconds
        yield return new WaitForSeconds(3f);
        menuPower.SetActive(false);
        Destroy(gameObject);
    }

    private IEnumerator WaitingTime() {
        yield return new WaitForSeconds(1f);
        _renderer.enabled = true;
        _canCatch = true;
    }
}
