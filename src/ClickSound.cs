/*
 * Plays a hover or a click clip on the object's AudioSource through public methods that can be
 * hooked to button events. Each call swaps the clip and restarts playback, cutting off any sound
 * that is still playing.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
public class ClickSound : MonoBehaviour {
    // Audioclip
    public AudioClip clickSound;
    public AudioClip hoverSound;

    // Component
    private Button _button { get { return GetComponent<Button>(); } }
    private AudioSource _audioSource;

    private void Awake() {
        _audioSource = GetComponent<AudioSource>();
    }

    void Start() {
    }

    // Metods
    private void PlaySound() {
    }

    // Public metod
    public void HoverEffect() {
        _audioSource.clip = hoverSound;
        _audioSource.Play();
    }

    public void ClickEffect() {
        _audioSource.clip = clickSound;
        _audioSource.Play();
    }
}
