/*
 * A bonfire checkpoint. Pressing up inside its trigger records a respawn point in GameMaster,
 * refills health, mana and energy through messages, briefly flickers the flame while calling
 * Spwan.CanSpawn, and blocks pausing and the minimap. Leaving the trigger restores pausing and the
 * minimap, rearms the bonfire and shifts the respawn point slightly. Update tracks the Player's
 * input and whether it is dying, and that decides whether the virtual camera is raised on a later
 * stay.
 */
using UnityEngine;
using System.Collections;
using TMPro;
using Cinemachine;

public class CheckInitial : MonoBehaviour {

    Vector2 checkPoint;
    float _verticalInput;
    bool _activeFlame, _respawn, _menu, _isDeath, _firstStep; 

    GameMaster gm;

    Spwan _spawn;
    AudioSource _audio;
    Player player;
    PlayerHealth health;

    public GameObject flame, boneFire, timeController, virtualCamera;
    public AudioClip _audioOn, _audioAlways;
    
    
    void Awake() {
        // The checkpoint position is read once here from this object's Rigidbody2D, and the
        // respawn offsets are applied to it later.
        checkPoint = GetComponent<Rigidbody2D>().position;
        _audio = GetComponent<AudioSource>();
        player = FindObjectOfType(typeof(Player)) as Player;
        health = FindObjectOfType(typeof(PlayerHealth)) as PlayerHealth;
        _spawn = FindObjectOfType(typeof(Spwan)) as Spwan;
    }

    void Start() {
        gm = GameObject.FindGameObjectWithTag("GM").GetComponent<GameMaster>();
        _activeFlame = false;
        _menu = true;
        _isDeath = false;
        _firstStep = false;
    }

    void Update() {
        
        // Input stops being refreshed while the player is dying, so the last value is kept until
        // then.
        if(player.GetIsDying() == false) {
            _verticalInput = player.GetVerticalInput();
        }

        if (player.GetIsDying()) {
            _isDeath = true;
        }
    }

    void OnTriggerStay2D(Collider2D collision) {

        if (collision.CompareTag("Player") && _menu && virtualCamera != null) {

            if (_firstStep) {
                boneFire.SetActive(true);
            }
            
            if (_isDeath) {
                virtualCamera.GetComponent<CinemachineVirtualCamera>().Priority = 10;
                virtualCamera.SetActive(true);
            }
        }

        // _activeFlame limits the refill to once per visit; only OnTriggerExit2D clears it.
        if (collision.CompareTag("Player") && _verticalInput > 0f && !_activeFlame) {

            _activeFlame = true;

            // Example: a checkpoint at (12, 3) gives a respawn point of (11.5, 3) here and (11.6,
            // 3) after the player leaves.
            gm.lastCheckpointPos = new Vector2(checkPoint.x - 0.5f, checkPoint.y);

            collision.SendMessageUpwards("AddHealth", 100f);
            collision.SendMessageUpwards("AddMana", 100f);
            collision.SendMessageUpwards("AddEnergy", 100f);
            collision.SendMessageUpwards("RecoveryBonefire");
            
            StartCoroutine(OnOff());
            
            health.SetCanPause(false);
            player.SetCanMiniMap(false);
        }

    }

    void OnTriggerExit2D(Collider2D collision) {

        if (collision.CompareTag("Player") && GameObject.FindGameObjectsWithTag("Player").Length > 1) {
            _isDeath = false;
            _activeFlame = false;
            _respawn = false;
            _menu = true;
            flame.SetActive(true);
            boneFire.SetActive(false);
            health.SetCanPause(true);
            player.SetCanMiniMap(true);
            gm.lastCheckpointPos = new Vector2(checkPoint.x - 0.4f, checkPoint.y);
            // From now on, standing in the trigger activates boneFire.
            _firstStep = true;
        }
    }

    IEnumerator OnOff() {
        flame.SetActive(false);
        _spawn.CanSpawn();
        yield return new WaitForSeconds(0.5f);
        flame.SetActive(true);
        
    }
    
}
