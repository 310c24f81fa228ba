using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LeafProtector : MonoBehaviour
{
    private Collider2D _collider;
    private SpriteRenderer _renderer;
    private AudioSource _audio;

    private bool _canCatch;
    
    [SerializeField] private float _defense;
    [SerializeField] private int _selector;
    
    public GameObject menuPower;
    public GameObject itemEffect;

    public AudioClip audioStart;
    public AudioClip audioPick;

    // VARIABLES:
    
    // - menuPower is the text object that appears saying it will appear with a lot of power
    // - itemEffect is my visual effect loop object
    // - _defense is the increase of the game defense
    // - _selector is the entirely method that is being used to increse the game characteristic


    private void Awake()
    {
        _collider = GetComponent<Collider2D>();
        _renderer = GetComponent<SpriteRenderer>();
        _audio = GetComponent<AudioSource>(); 
    }

    void Start()
    {
        // The looping effect is parented to the item so it follows it and is destroyed with it.
        Instantiate(itemEffect, new Vector2(gameObject.transform.position.x, 
            gameObject.transform.position.y), Quaternion.identity, transform);
        StartCoroutine("WaitingTime");

        // The item starts hidden and is shown by WaitingTime after one second.
        _renderer.enabled = false;
        _canCatch = false;

        SoundMaster(1);
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player") && _canCatch == true) 
        {
            // Collider and renderer go off first so the pickup fires once while its sound and
            // message still play out.
            _collider.enabled = false;
            _renderer.enabled = false;

            SoundMaster(2);

            collision.SendMessageUpwards("ObjectCapturing");
            
            // The defense boost goes to the first PlayerHealth found in the scene, not to the
            // colliding object.
            FindObjectOfType<PlayerHealth>().SpiritsProtection(_defense, _selector);
        
            // The object must stay alive for 3 seconds so the menu text shows before it is
            // destroyed.
            StartCoroutine("DeactiveObject");
        }
    }



    /// <summary>
    /// code 1 loops the idle sound, 2 plays the pickup sound once; other values do nothing.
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
    
    IEnumerator WaitingTime()
    {
        yield return new WaitForSeconds(1f);
        _renderer.enabled = true;
        _canCatch = true;
    }
}
