using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Necklace : MonoBehaviour
{
    public GameObject menuPower;
    public GameObject itemEffect;
    public AudioClip audioStart;
    public AudioClip audioPick;

    private AudioSource _audio;
    private SpriteRenderer _renderer;
    private Collider2D _collider;

    private bool _canCatch;
    
    [SerializeField] private int _selector;
    
    // VARIABLES:
    
    // - menuPower is the text object that appears saying it will appear with a lot of power
    // - itemEffect is my visual effect loop object
    // - _selector is the entirely method that is being used to increse the game characteristic
    
    
    private void Awake()
    {
        _renderer = GetComponent<SpriteRenderer>();
        _collider = GetComponent<Collider2D>();
        _audio = GetComponent<AudioSource>(); 
    }

    // Start is called before the first frame update
    void Start()
    {
        // The looping effect is parented to the necklace and goes away with it.
        Instantiate(itemEffect, new Vector2(gameObject.transform.position.x, 
        gameObject.transform.position.y), Quaternion.identity, transform);
        StartCoroutine("WaitingTime");

        // Hidden at start; WaitingTime reveals it after one second.
        _renderer.enabled = false;
        _canCatch = false;

        SoundMaster(1);
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player") && _canCatch == true) 
        {
            // Disabling the collider first keeps a second touch from triggering the pickup again.
            _collider.enabled = false;
            _renderer.enabled = false;

            SoundMaster(2);

            collision.SendMessageUpwards("ObjectCapturing");
            // DeactiveObject shows menuPower for 3 seconds and then destroys the necklace, so the
            // object must stay active until then.
            StartCoroutine("DeactiveObject");
            
            // different level of upgrades

            if (_selector == 1) 
            {
                collision.SendMessageUpwards("MagicMasterNecklace", _selector);
            }
            
            if (_selector == 2) 
            {
                collision.SendMessageUpwards("MagicMasterNecklace", _selector);
            }
        }
    }

    /// <summary>
    /// code 1 starts the looping idle sound, 2 plays the pickup sound once.
    /// </summary>
    private void SoundMaster(int code)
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

    IEnumerator DeactiveObject()
    {
        menuPower.SetActive(true);
        yield return new WaitForSeconds(3);
        menuPower.SetActive(false);
        Destroy(gameObject);
    }
    
    /// <summary>
    /// After one second the necklace becomes visible.
    /// </summary>
    IEnumerator WaitingTime()
    {
        yield return new WaitForSeconds(1f);
        _renderer.enabled = true;
        _canCatch = true;
    }
}
