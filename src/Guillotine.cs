/*
 * Deals trap damage while its collider is enabled. Falling enables the collider, plays the fall
 * sound and sets the Impact animation, then OpenAgain waits timeOpen seconds and disables the
 * collider again. In between, OnTriggerEnter2D hurts the player or drains the guard at most once
 * per drop, because _isFalling is set on the first such hit and cleared only by OpenAgain.
 */
using System.Collections; //<--- This is the code that allows me to use enumerators.
using System.Collections.Generic;
using UnityEngine;


public class Guillotine : MonoBehaviour
{
    public float attackDamage;
    public float timeOpen;
    public float knockBack;

    public AudioClip audioFall;
    public AudioClip audioImpact;

    private Animator _animator;
    private Collider2D _collider;
    private AudioSource _audioSource;

    [SerializeField]
    private float _takeEnergy;

    private bool _isFalling;

    private void Awake()
    {
        _collider = GetComponent<Collider2D>();
        _animator = GetComponent<Animator>();
        _audioSource = GetComponent<AudioSource>();
    }
    private void Start()
    {
        // The blade starts harmless; only Falling turns the collider on.
        _collider.enabled = false;
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        //Player
        if (gameObject.activeSelf)
        {
            // Player and Guard hits need more than one object tagged Player in the scene and no
            // earlier hit during this drop.
            if (collision.CompareTag("Player") && gameObject.activeSelf && !_isFalling &&
                GameObject.FindGameObjectsWithTag("Player").Length > 1)
            {
                FindObjectOfType<Player>().GetComponent<PlayerHealth>().AddDamage(attackDamage, false);
                FindObjectOfType<Player>().GetComponent<Player>().KnockBack(knockBack, gameObject.transform.position);
                _isFalling = true;
                SoundDemon(2);
            }

            if (collision.CompareTag("Guard") && gameObject.activeSelf && !_isFalling && 
                GameObject.FindGameObjectsWithTag("Player").Length > 1)
            {
                // A guard hit drains energy through a TakeEnergy receiver up the guard's hierarchy
                // instead of dealing health damage, but the player is still knocked back.
                collision.SendMessageUpwards("TakeEnergy", _takeEnergy);
                FindObjectOfType<Player>().GetComponent<Player>().KnockBack(knockBack, gameObject.transform.position);
                _isFalling = true;
                SoundDemon(2);
            }
            // Enemies are not limited by _isFalling, so every enemy that enters the trigger while
            // it is enabled is hit.
            if (collision.CompareTag("Enemy") && gameObject.activeSelf)
            {
                collision.SendMessageUpwards("AddDamage", attackDamage / attackDamage);
                SoundDemon(2);
            }
            if (collision.CompareTag("Ground") && gameObject.activeSelf)
            {
                SoundDemon(2);
            }
        }        
    }

    public void Falling()
    {
        _collider.enabled = true;
        SoundDemon(1);
        _animator.SetBool("Impact", true);
        StartCoroutine("OpenAgain");
    }
    /// <summary>
    /// Code 1 plays the fall clip and 2 the impact clip; other codes play nothing.
    /// </summary>
    private void SoundDemon(int code)
    {
        if (code == 1)
        {
            _audioSource.clip = audioFall;
            _audioSource.Play();
        }
        if (code == 2)
        {
            _audioSource.clip = audioImpact;
            _audioSource.Play();
        }
    }
    IEnumerator OpenAgain()
    {
        yield return new WaitForSeconds(timeOpen);
        _collider.enabled = false;
        _isFalling = false;
        _animator.SetBool("Impact", false);
    }

    /// <summary>
    /// Stops any clip once the guillotine leaves every camera view.
    /// </summary>
    private void OnBecameInvisible()
    {
        _audioSource.Stop();
    }
}
