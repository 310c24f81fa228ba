using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Repeats on, off and a 0.2 s pause; the trap damages the player on every physics step the player
/// stays inside.
/// </summary>
public class FireTrap : MonoBehaviour
{
    #region Variables
    [SerializeField] private float _timeToOn;
    [SerializeField] private float _timeToOff;
    [SerializeField] private float _damage;
    private bool _cycling;
    private bool _flameOn;
    private bool _visible;
    private bool _playingSound;
    public AudioClip fireSound;


    private AudioSource _audioSource;
    private Animator _animator;
    public GameObject lights;
    #endregion



    #region Methods


    private void Awake()
    {
        _audioSource = GetComponent<AudioSource>();
        _animator = GetComponent<Animator>();
    }


    void Start()
    {

        // Start with the cycle stopped and the flame off
        _cycling = false;
        _flameOn = false;
    }

    // Update is called once per frame
    void Update()
    {
        // When the cycling of the trap is off, the trap begins the loop
        if (_cycling == false)
        {
            // _cycling is set inside the coroutine before its first wait, so only one cycle runs
            // at a time.
            StartCoroutine("Flamming");
        }


        // For the sound to repat in each loop turning on the flame
        if (_visible == true && _flameOn == true && _playingSound == false)
        {
            _playingSound = true;
            _audioSource.PlayOneShot(fireSound);
        }
    }



    // Routine to manage the cycle when the trap is on and off, also animations
    private IEnumerator Flamming()
    {
        _cycling = true;
        yield return new WaitForSeconds(_timeToOn);
        _animator.SetTrigger("On");
        if (lights != null)
        {
            lights.SetActive(true);
        }
        _flameOn = true;


        yield return new WaitForSeconds(_timeToOff);
        _animator.SetTrigger("Off");
        if (lights != null)
        {
            lights.SetActive(false);
        }
        _playingSound = false;
        _flameOn = false;


        // Routine loop
        yield return new WaitForSeconds(0.2f);
        _cycling = false;
        StopCoroutine("Flamming");
    }


    // When the player stays on the fire the player takes damage. To do that first it finds the player object
    // and then finds the component of the player health to take damage.
    private void OnTriggerStay2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            var playerObject = FindObjectOfType<Player>();
            // Damage is not scaled by time, so the total depends on how many physics steps the
            // player stays in the flames.
            playerObject.GetComponent<PlayerHealth>().AddDamage(_damage, false);
        }
    }

    private void OnBecameVisible()
    {
        _visible = true;
    }

    private void OnBecameInvisible()
    {
        _visible = false;
    }

    #endregion
}
