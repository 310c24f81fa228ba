/*
 * Makes a floor tile give way under the player. On contact it spawns dust parented to itself and
 * plays its sound, but only if a dust prefab is set. It then shakes the camera with _amplitud for
 * _shakingTime and, after _timeDeactive seconds, hides its renderer and collider. Update brings
 * the tile back when no Player-tagged object exists, or, for _selector 0, when no Floor-tagged
 * object exists.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FakeFloor : MonoBehaviour
{
    public GameObject dustParticles;
    private SpriteRenderer _renderer;
    private Collider2D _collider;
    private AudioSource _audio;
    [SerializeField] private float _amplitud;
    [SerializeField] private float _shakingTime;
    [SerializeField] private float _timeDeactive;
    [SerializeField] private int _selector;

    private void Start()
    {
        _renderer = GetComponent<SpriteRenderer>();
        _collider = GetComponent<Collider2D>();
        _audio = GetComponent<AudioSource>();
    }

    private void Update()
    {
        // This is checked every frame, so the tile is re-enabled on each frame the player is
        // absent.
        if (GameObject.FindGameObjectsWithTag("Player").Length < 1)
        {
            _renderer.enabled = true;
            _collider.enabled = true;
        }
        if (GameObject.FindGameObjectsWithTag("Floor").Length < 1 && _selector == 0)
        {
            _renderer.enabled = true;
            _collider.enabled = true;
        }
    }
    private void OnCollisionEnter2D(Collision2D collision) //en caso de detectar al jugador, sacude la camara, hace el efecto de particulas y reologra desactivar el render y collider del suelo
    {
        if (GameObject.FindGameObjectsWithTag("Player").Length != 0 && collision.gameObject.CompareTag("Player") && gameObject.activeSelf)
        {
            if (dustParticles != null)
            {
                Instantiate(dustParticles, gameObject.transform.position, Quaternion.identity, transform);
                _audio.Play();
            }
            
            CineMachineScript.Instance.CameraShake(_amplitud, _shakingTime);
            // Each new contact starts another Deactive; a hidden tile has its collider off, so it
            // gets no contact until Update restores it.
            StartCoroutine("Deactive");
        }
    }

    IEnumerator Deactive()
    {
        yield return new WaitForSeconds(_timeDeactive);
        _renderer.enabled = false;
        _collider.enabled = false; 
    }
}
