/*
 * Runs a rest point. While a Player-tagged collider stands in its trigger, it shows the boneFire
 * prompt, and pressing up rests: it stores this spot as the respawn position, refills health, mana
 * and energy, and blocks pause and minimap until the player leaves. _selector ties the checkpoint
 * to one of five bonfire flags on ObjectLevelsSpwan. Update reads that flag each frame and, once
 * it is set, LoadingCheckPoint makes this the respawn position and lights the flame. _activeFlame
 * is raised on each rest and cleared by OnOff 0.5 s later, so holding up rests at most once per
 * half second.
 */
using System.Collections;
using UnityEngine;

public class Checkpoint : MonoBehaviour {

    #region Variables
    // Vector2 and Integer
    Vector2 checkPoint;
    private float _verticalInput;
    [SerializeField] private int _selector;

    // Game object
    public GameObject flame;
    public GameObject boneFire;
    public GameObject timeController;
    public GameObject virtualCamera;

    // Audio clip
    public AudioClip _audioOn;
    public AudioClip _audioAlways;

    // Bool variable
    private bool _activeFlame;
    private bool _respawn;
    private bool _menu;
    private bool _isRecovery;
    private bool _isActive;
    private bool _isDeath;

    // Components class
    private GameMaster gm;
    private Spwan _spawn;

    // Audio sources
    private AudioSource _audio;
    #endregion

    private void Awake() {
        // Component
        checkPoint = GetComponent<Rigidbody2D>().position;
        _audio = GetComponent<AudioSource>();

        // Class
        health = FindObjectOfType<PlayerHealth>();
        player = FindObjectOfType<Player>();

        _spawn = FindObjectOfType<Spwan>();
    }

    private void Start() {
        gm = GameObject.FindGameObjectWithTag("GM").GetComponent<GameMaster>();

        _activeFlame = false;
        _menu = true;
        _isRecovery = false;
        _isActive = true;
        _isDeath = false;
    }

    private void Update() {
        #region Variables Conditional
        // Input is read only while more than one Player-tagged object exists; otherwise
        // _verticalInput keeps its last value.
        if(GameObject.FindGameObjectsWithTag("Player").Length > 1) {
            _verticalInput = player.GetVerticalInput();
        }

        // With no Player-tagged object left, _isDeath makes the next stay in the trigger raise
        // this checkpoint's camera. Leaving the trigger clears the flag.
        if(GameObject.FindGameObjectsWithTag("Player").Length < 1) {
            _isDeath = true;
        }

        // _selector picks one of five flags. Any other value leaves _isRecovery at the false set
        // in Start.
        if(_selector == 1) {
            _isRecovery = FindObjectOfType<ObjectLevelsSpwan>().bonFire1;
        }

        if(_selector == 2) {
            _isRecovery = FindObjectOfType<ObjectLevelsSpwan>().bonFire2;
        }

        if(_selector == 3) {
            _isRecovery = FindObjectOfType<ObjectLevelsSpwan>().bonFire3;
        }

        if(_selector == 4) {
            _isRecovery = FindObjectOfType<ObjectLevelsSpwan>().bonFire4;
        }

        if(_selector == 5) {
            _isRecovery = FindObjectOfType<ObjectLevelsSpwan>().bonFire5;
        }

        // Conditional
        if(_isRecovery) {
            LoadingCheckPoint();
        }
        #endregion
    }

    private void OnTriggerStay2D(Collider2D collision) {
        // Condition that only works if the player is close to the game object
        if(collision.CompareTag("Player") && _menu && virtualCamera != null) {
            boneFire.SetActive(true);
            if(_isDeath) {
                virtualCamera.SetActive(true);
                // Priority 100 makes Cinemachine prefer this camera over any live virtual camera
                // with a lower priority.
                virtualCamera.GetComponent<Cinemachine.CinemachineVirtualCamera>().Priority = 100;
            }
        }

        if(collision.CompareTag("Player") && _verticalInput > 0 && !_activeFlame) {
            _activeFlame = true;
            // The respawn point sits 0.4 units left of the checkpoint; for example, a checkpoint
            // at (10, 2) stores (9.6, 2).
            gm.lastCheckpointPos = new Vector2(checkPoint.x - 0.4f, checkPoint.y);

            // Conditional -- Health - Mana
            collision.SendMessageUpwards("AddHealth", 100f);
            collision.SendMessageUpwards("AddMana", 100f);
            collision.SendMessageUpwards("AddEnergy", 100f);

            collision.SendMessageUpwards("RecoveryBonefire");
            StartCoroutine("OnOff");

            // Components
            FindObjectOfType<ObjectLevelsSpwan>().StockingCheckPoint(_selector);
            // Pause and minimap stay blocked until OnTriggerExit2D turns them back on.
            health.SetCanPause(false);
            player.SetCanMiniMap(false);
        }
    }

    private void OnTriggerExit2D(Collider2D collision) {
        // Condition that only works if the player is close to the game object
        if(collision.CompareTag("Player")) {
            _isDeath = false;
            boneFire.SetActive(false);

            // Components
            health.SetCanPause(true);
            player.SetCanMiniMap(true);
        }
    }

    // Components
    private PlayerHealth health;
    private Player player;
    
    // Metod
    private void LoadingCheckPoint() {
        // _isActive is set in Start and cleared here, so Update's per-frame call moves the respawn
        // point and lights the flame only the first time.
        if(_isActive) {
            gm.lastCheckpointPos = new Vector2(checkPoint.x - 0.4f, checkPoint.y);
            _isActive = false;
            flame.SetActive(true);
        }
    }

    /// <summary>
    /// The flame is hidden for 0.5 s. _activeFlame is cleared only after that wait, so
    /// OnTriggerStay2D does not rest again on every physics step while up is held.
    /// </summary>
    private IEnumerator OnOff() {
        // Game object
        flame.SetActive(false);

        _spawn.CanSpawn();

        yield return new WaitForSeconds(0.5f);
        _activeFlame = false;
        flame.SetActive(true);
    }
}
