/*
 * A pickup that appears hidden and cannot be caught for one second while a looping start sound
 * plays. A player touching it then gets it once: collider and sprite are turned off, the pick
 * sound plays, and capture messages go up the player's hierarchy and to PauseGame. After that a
 * power menu shows for three seconds before the object is destroyed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MinimapItem : MonoBehaviour
{
    [SerializeField] private bool _canCatch;
    private Collider2D _collider;
    private SpriteRenderer _renderer;
    private AudioSource _audio;
    public GameObject menuPower;
    public AudioClip audioStart;
    public AudioClip audioPick;
    public GameObject itemEffect;

    private void Awake()
    {
        _collider = GetComponent<Collider2D>();
        _renderer = GetComponent<SpriteRenderer>();
        _audio = GetComponent<AudioSource>();
    }
    // Start is called before the first frame update
    void Start()
    {
        // The effect is parented to this object, so it is removed when the object is destroyed.
        Instantiate(itemEffect, new Vector2(this.gameObject.transform.position.x, this.gameObject.transform.position.y), Quaternion.identity, this.transform);

        // The coroutine waits a full second before touching the renderer, so hiding the renderer
        // on the next line is not undone straight away.
        StartCoroutine("WaitingTime");
        _renderer.enabled = false;
        _canCatch = false;

        SoundMaster(1);
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
       
            if (collision.CompareTag("Player") && _canCatch == true)
            {
                // Turning the collider off first stops a second trigger from catching the item
                // again during the three-second delay.
                _collider.enabled = false;
                _renderer.enabled = false;

                SoundMaster(2);
                collision.SendMessageUpwards("ObjectCapturing");
                collision.SendMessageUpwards("MiniMapCatch");
                collision.SendMessageUpwards("MiniMapIcon");
                FindObjectOfType<PauseGame>().MiniMapCatch();

                StartCoroutine("DeactiveObject");

            }
        
    }

    /// <summary>
    /// Code 1 plays the start clip on loop, code 2 plays the pick clip once, and any other code
    /// does nothing.
    /// </summary>
    void SoundMaster(int code)
    {
        if(code == 1)
        {
            _audio.clip = audioStart;
            _audio.Play();
            _audio.loop = true;
        }
        if(code == 2)
        {
            _audio.clip = audioPick;
            _audio.Play();
            _audio.loop = false;
        }
    }

    /// <summary>
    /// Started by name, so renaming this coroutine breaks the StartCoroutine call without a compile
    /// error.
    /// </summary>
    IEnumerator DeactiveObject()
    {
        menuPower.SetActive(true);
        yield return new WaitForSeconds(3.0f);
        menuPower.SetActive(false);
        Destroy(this.gameObject);
    }

    IEnumerator WaitingTime()
    {
        yield return new WaitForSeconds(1.0f);
        _renderer.enabled = true;
        _canCatch = true;
    }
}
