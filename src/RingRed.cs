/*
 * A red ring pickup that starts hidden and cannot be caught, while its start sound loops, and
 * becomes visible and catchable after a one-second wait. When a player touches it, it switches off
 * its collider and sprite, plays the pick sound, opens a power menu for three seconds, and sends
 * capture, magic and save messages carrying _selectMagic up the player's hierarchy. The ring
 * destroys itself when the menu closes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RingRed : MonoBehaviour
{
    /// <summary>
    /// Passed with MagicMasterRed and RedMagicMasterSave to say which red magic is granted.
    /// </summary>
    [SerializeField] private int _selectMagic;
    private SpriteRenderer _renderer;
    private Collider2D _collider;

    private bool _canCatch;

    public GameObject menuPower;
    public AudioClip audioStart;
    public AudioClip audioPick;
    public GameObject itemEffect;
    private AudioSource _audio;

    private void Awake()
    {
        _renderer = GetComponent<SpriteRenderer>();
        _collider = GetComponent<Collider2D>();
        _audio = GetComponent<AudioSource>();
    }
    // Start is called before the first frame update
    void Start()
    {
        // Parenting the effect to the ring ties its lifetime to the ring's.
        Instantiate(itemEffect, new Vector2(this.gameObject.transform.position.x, this.gameObject.transform.position.y), Quaternion.identity, this.transform);

        StartCoroutine("WaitingTime");
        _renderer.enabled = false;
        // Starts uncatchable; only WaitingTime sets this to true, one second later.
        _canCatch = false;

        SoundMaster(1);
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        
            if (collision.CompareTag("Player") && _canCatch == true)
            {
                // Disabling the collider first prevents a second catch while the menu delay runs.
                _collider.enabled = false;
                _renderer.enabled = false;
                SoundMaster(2);
                 collision.SendMessageUpwards("ObjectCapturing");
                // The coroutine shows the menu at once, before the magic messages go out.
                StartCoroutine("DeactiveObject");


                collision.SendMessageUpwards("MagicMasterRed", _selectMagic);
                collision.SendMessageUpwards("RedMagicMasterSave", _selectMagic);

            }
        
    }
    /// <summary>
    /// Only codes 1 and 2 do anything: 1 loops the start clip and 2 plays the pick clip once.
    /// </summary>
    void SoundMaster(int code)
    {
        if (code == 1)
        {
            _audio.clip = audioStart;
            _audio.Play();
            _audio.loop = true;
        }
        if (code == 2)
        {
            _audio.clip = audioPick;
            _audio.Play();
            _audio.loop = false;
        }
    }

    /// <summary>
    /// Hides the menu after three seconds and then destroys the ring.
    /// </summary>
    IEnumerator DeactiveObject()
    {
        menuPower.SetActive(true);
        yield return new WaitForSeconds(3.0f);
        menuPower.SetActive(false);
        Destroy(this.gameObject);

    }
    /// <summary>
    /// Reveals the ring and allows catching once one second of scaled time has passed.
    /// </summary>
    IEnumerator WaitingTime()
    {
        yield return new WaitForSeconds(1.0f);
        _renderer.enabled = true;
        _canCatch = true;
    }
}
