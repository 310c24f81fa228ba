using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Silver key that works like the gold key but shows its icon for half a second.
/// </summary>
public class KeySilver : MonoBehaviour
{
    private AudioSource _audio;
    private SpriteRenderer _renderer;
    private Collider2D _collider;

    [SerializeField] private int _selector;
    private string id; //id seria la identificacion de cada prefab en ese nivel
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
        // _selector 1 to 4 picks which flag in ObjectLevelsSpwan this key follows.
        if(_selector == 1) //logica de acceso desde el script de objectLevelsSpawn para saber cual asset debe de ocultarse, por la configuacion de valor en su inspector, esta pendiente de saber si fue catcheado y desactivado
        {
            _isCatch = FindObjectOfType<ObjectLevelsSpwan>().silverKey1;
        }
        if(_selector == 2)
        {
            _isCatch = FindObjectOfType<ObjectLevelsSpwan>().silverKey2;
        }
        if(_selector == 3)
        {
            _isCatch = FindObjectOfType<ObjectLevelsSpwan>().silverKey3;
        }
        if(_selector == 4)
        {
            _isCatch = FindObjectOfType<ObjectLevelsSpwan>().silverKey4;
        }
        if(_isCatch == true)
        {
            Destroy(gameObject, 0.5f);
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player")) //se desactiva el collider y el renderer 
        {
            // Disabled at once so the key cannot be taken twice before it is destroyed.
            _collider.enabled = false;
            _renderer.enabled = false;
            _audio.Play();//se activa el audiosource, se activa la corrutina 
            StartCoroutine("DeactiveObject");
            // Unlike the gold key, the player's count goes up before the pickup is recorded.
            collision.SendMessageUpwards("KeyItemSilver");
            FindObjectOfType<ObjectLevelsSpwan>().StockingSilverKey(_selector);
        }
    }

    IEnumerator DeactiveObject()
    {
        menuKey.SetActive(true); //se activa el icono de la llave arriba del jugador que lo atrapo
        yield return new WaitForSeconds(0.5f);
        menuKey.SetActive(false);
        Destroy(gameObject);
    }
}
