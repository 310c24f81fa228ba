using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Gold key that vanishes once collected and stays gone in levels that say it was already taken.
/// </summary>
public class KeyGold : MonoBehaviour
{
    private AudioSource _audio;
    private SpriteRenderer _renderer;
    private Collider2D _collider;

    [SerializeField] private int _selector;
    private bool _isCatch;
    public GameObject menuKey;

    private void Awake()
    {
        _renderer = GetComponent<SpriteRenderer>();
        _collider = GetComponent<Collider2D>();
        _audio = GetComponent<AudioSource>();
    }

    private void Update()
    {
        // _selector 1 to 4 picks which flag in ObjectLevelsSpwan this key follows; other values
        // never read any flag.
        if(_selector == 1) //logica de acceso desde el script de objectLevelsSpawn para saber cual asset debe de ocultarse, por la configuacion de valor en su inspector, esta pendiente de saber si fue catcheado y desactivado
        {
            _isCatch = FindObjectOfType<ObjectLevelsSpwan>().goldKey1;
        }
        if(_selector == 2)
        {
            _isCatch = FindObjectOfType<ObjectLevelsSpwan>().goldKey2;
        }
        if(_selector == 3)
        {
            _isCatch = FindObjectOfType<ObjectLevelsSpwan>().goldKey3;
        }
        if(_selector == 4)
        {
            _isCatch = FindObjectOfType<ObjectLevelsSpwan>().goldKey4;
        }
        // A key already taken (its collider still on, as after loading) goes half a second after
        // the flag is read; a key just caught is left to DeactiveObject, so its icon shows for two.
        if(_isCatch == true && _collider.enabled == true)
        {
            Destroy(gameObject, 0.5f);
        }
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player")) //se desactiva el collider y el renderer 
        {
            // Hiding and disabling first stops a second pickup during the two-second delay.
            _collider.enabled = false;
            _renderer.enabled = false;
            _audio.Play();//se activa el audiosource, se activa la corrutina 
            StartCoroutine("DeactiveObject");
            // Records this key as taken before the player's counter goes up.
            FindObjectOfType<ObjectLevelsSpwan>().StockingGoldenKey(_selector);
            collision.SendMessageUpwards("KeyItemGolden");
        }
    }
    IEnumerator DeactiveObject()
    {
        // Shows the key icon above the player for two seconds, then removes the key.
        menuKey.SetActive(true); //se activa el icono de la llave arriba del jugador que lo atrapo
        yield return new WaitForSeconds(2);
        menuKey.SetActive(false);
        Destroy(gameObject);
    }
}
