/*
 * Teleports the player to receiver when they stand in an active trigger and press up, wrapped in a
 * fade and a camera swap. Update caches the vertical input, OnTriggerStay2D checks it and starts
 * the Teleporting coroutine, which runs the fade, switches Cinemachine cameras and then moves the
 * player. _isTeleporting and _playerOverlapping block a second teleport until the coroutine
 * finishes.
 */
using System.Collections;
using UnityEngine;
using Cinemachine;

public class PortalTeleporter : MonoBehaviour
{
    private AudioSource _audioSource;
    public AudioClip audioStart, audioEnd;
    public Transform receiver;
    public GameObject teleporterMenu, crossfade, cameraEnter, cameraExit, glowEffect;
    [SerializeField] float _timeFadeIn, _timeFadeOut;
    [SerializeField] int _power;
    
    private Player player;
    private float _verticalInput;
    private bool _playerOverlapping, _activate, _isTeleporting;

    private void Awake()
    {
        _activate = false;
        _audioSource = GetComponent<AudioSource>();
        player = FindObjectOfType<Player>();
    }
    private void Start()
    {
        // A portal with _power of zero starts switched on; any other value waits for Activation to
        // be called.
        if (_power==0) { Activation(); }
        _playerOverlapping = false;
        _isTeleporting = false;
    }
    private void Update()
    {
        // Input is read only while more than one Player-tagged object exists; otherwise
        // _verticalInput keeps its last value.
        if (GameObject.FindGameObjectsWithTag("Player").Length > 1)
        {
            _verticalInput = player.GetVerticalInput();
        }
    }

    public void Activation()
    {
        _activate = true;
        glowEffect.SetActive(true);
    }
    public void Deactivation()
    {
        _activate = false;
        glowEffect.SetActive(false);
    }

    private void OnTriggerStay2D(Collider2D collision)
    {
        if (collision.CompareTag("Player") && _activate)
        {
            teleporterMenu.SetActive(true);
        }
        
        // Requires input of exactly 1; resetting _verticalInput here keeps the same press from
        // starting another teleport once the coroutine clears the guards.
        if (collision.CompareTag("Player") && _verticalInput == 1 && !_playerOverlapping && _activate && !_isTeleporting)
        {          
            _isTeleporting = true;
            _verticalInput = 0f;
            _playerOverlapping = true;
            StartCoroutine("Teleporting");
            teleporterMenu.SetActive(false);
        }
    }   
    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            _verticalInput = 0f;
            teleporterMenu.SetActive(false);
        }
    }

    /// <summary>
    /// The sound, fade and camera swap come before the move, so the jump happens behind the
    /// crossfade; the total delay is _timeFadeIn plus _timeFadeOut, for example 0.5 + 0.5 gives one
    /// second.
    /// </summary>
    IEnumerator Teleporting()
    {
        FindObjectOfType<Player>().ChangingStage();
        crossfade.GetComponent<LevelLoader>().LoadScenes();
        _audioSource.PlayOneShot(audioStart);

        yield return new WaitForSeconds(_timeFadeIn);
        
        if (cameraExit != null)
        {
            cameraExit.SetActive(true);
            // The exit camera gets the higher priority (100 against 10), so Cinemachine makes it
            // the live camera; either camera may be left unset.
            cameraExit.GetComponent<CinemachineVirtualCamera>().Priority = 100;
        }

        if (cameraEnter != null)
        {
            cameraEnter.GetComponent<CinemachineVirtualCamera>().Priority = 10;
            cameraEnter.SetActive(false);
        }

        yield return new WaitForSeconds(_timeFadeOut);

        player.SetPlayerPosition(receiver.position);
        crossfade.GetComponent<LevelLoader>().Dying();
        _audioSource.PlayOneShot(audioEnd);
        FindObjectOfType<Player>().StartingStage();
        // Clearing both guards last lets the portal be used again only after the player has been
        // moved.
        _playerOverlapping = false;
        _isTeleporting = false;
    }
}
