/*
 * Collectible boots pickup. On start it spawns a child effect, stays hidden and uncollectable for
 * one second, and loops a start sound. When the player touches it afterwards, it disables itself,
 * plays the pick sound, sends capture and boots messages carrying _selection, shows the power menu
 * for three seconds and then destroys itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BootsCollect : MonoBehaviour
{
    public GameObject menuPower, itemEffect;

    [SerializeField] private int _selection;

    private AudioSource _audio;
    public AudioClip audioStart, audioPick;

    private SpriteRenderer _renderer;
    private Collider2D _collider;

    private bool _canCatch;

    private void Awake()
    {
        _renderer = GetComponent<SpriteRenderer>();       
        _collider = GetComponent<Collider2D>();

        _audio = GetComponent<AudioSource>();
    }
    // Start is called before the first frame update
    void Start()
    {
        // The effect is parented to this object, so the final Destroy removes it too.
        Instantiate(itemEffect, new Vector2(this.gameObject.transform.position.x, this.gameObject.transform.position.y), Quaternion.identity, this.transform);
        StartCoroutine("WaitingTime");
        // WaitingTime reveals the item and enables collection after one second.
        _renderer.enabled = false;
        _canCatch = false;

        SoundMaster(1);
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player") && _canCatch == true)
        {
            // The collider goes off first, so repeated trigger events cannot collect the item
            // twice.
            _collider.enabled = false;
            _renderer.enabled = false;

            SoundMaster(2);

            collision.SendMessageUpwards("ObjectCapturing");
            StartCoroutine("DeactiveObject");

            // _selection tells the receiving methods which boots were picked up.
            collision.SendMessageUpwards("BootsMaster", _selection);
            collision.SendMessageUpwards("BootsMasterSave", _selection);
        }
    }

    /// <summary>
    /// Code 1 loops the start clip; code 2 plays the pick clip once and clears looping. Other codes
    /// do nothing.
    /// </summary>
    private void SoundMaster(int code)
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
            _audio.PlayOneShot(audioPick);
            _audio.loop = false;
        }
    }

    /// <summary>
    /// The power menu stays visible for three seconds and is hidden before the pickup is destroyed.
    /// </summary>
    IEnumerator DeactiveObject()
    {
        menuPower.SetActive(true);
        yield return new WaitForSeconds(3f);
        
        menuPower.SetActive(false);
        Destroy(this.gameObject);


    }

    IEnumerator WaitingTime()
    {
        yield return new WaitForSeconds(1f);
        _renderer.enabled = true;
        _canCatch = true;
    }

}
