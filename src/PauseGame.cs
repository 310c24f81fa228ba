/*
 * Handles pausing, the minimap and background music for a level. Awake builds a PlayerControl and
 * binds Select and Start, and OnEnable and OnDisable switch the Gameplay map on and off with this
 * object. Start switches between Pause and Resume, which deactivate or reactivate timeController,
 * enable or disable the Player component, control the music, and open or close menus through
 * MenuScript. Select opens the minimap, or resumes if the game is paused. SoundMaster swaps the
 * music clip by number.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.InputSystem;

public class PauseGame : MonoBehaviour
{
    public static bool gameIsPause = false;
    private PlayerControl controls;
    public GameObject timeController, HUDMenu, nextLevel;
    public AudioClip audio1, audio2, audio3, audioMenuStart, audioBoss, audioFinish, audioLevel2, audioLevel3;
    private AudioSource _audioSource;
    private Player player;
    private PlayerHealth health;
    private bool _isBossFight, _canMiniMap, _playerLooking;

    private void Awake()
    {
        // Created in Awake because OnEnable, which runs right after it, enables its Gameplay map.
        controls = new PlayerControl();
        controls.Gameplay.Select.performed += ctx => SelectAction();
        controls.Gameplay.Start.performed += ctx => StartAction();

        player = FindObjectOfType<Player>();
        health = FindObjectOfType<PlayerHealth>();
    }
    void Start()
    {
        gameIsPause = false;
        _isBossFight = false;
        _canMiniMap = false;
        _audioSource = GetComponent<AudioSource>();
        // _audioSource must be fetched before this call, since SoundMaster plays through it.
        SoundMaster(1);
    }

    void Update()
    {
        // When no Player-tagged object is left, the music is paused on every frame.
        if (GameObject.FindGameObjectsWithTag("Player").Length < 1)
        {
            _audioSource.Pause();
        }
    }
    public void Resume()
    {
        timeController.SetActive(true);
        HUDMenu.SetActive(true);
        gameIsPause = false;
        _audioSource.Play();
        _audioSource.loop = true;
        _playerLooking = false;
        // Clears the guard pose that MiniMap set; the Player component is re-enabled last.
        FindObjectOfType<Player>().GetComponent<Animator>().SetBool("OnGuard", false);
        FindObjectOfType<MenuScript>().ResumeGame();
        FindObjectOfType<MenuScript>().MiniMapMenuOff();
        FindObjectOfType<Player>().MiniMapDeactive();
        FindObjectOfType<Player>().enabled = true;
    }
    void Pause()
    {
        // Guard, crouch and look-up poses are cleared first so the player is not left in one while
        // the Player component is disabled.
        FindObjectOfType<Player>().shield.SetActive(false);
        player.SetOnGuard(false);
        FindObjectOfType<Player>().GetComponent<Animator>().SetBool("OnGuard", false);
        FindObjectOfType<Player>().GetComponent<Animator>().SetBool("Crouch", false);
        FindObjectOfType<Player>().GetComponent<Animator>().SetBool("LookingUp", false);
        timeController.SetActive(false);
        FindObjectOfType<MenuScript>().FirstMenu();
        FindObjectOfType<MenuScript>().MiniMapMenuOff();
        gameIsPause = true;
        _audioSource.Pause();
        _audioSource.loop = false;
        FindObjectOfType<Player>().enabled = false;
    }
    void SelectAction()
    {
        if (GameObject.FindGameObjectsWithTag("Player").Length != 0)
        {
            if (player.GetCanMiniMap() == true)
            {
                // Select resumes from any pause, including the pause menu opened by Start, as long
                // as the player can use the minimap.
                if (gameIsPause == true)
                {
                    Resume();
                }
                else
                {
                    MiniMap();
                }
            }
        }
    }
    void StartAction()
    {
        // Start does nothing while the player is dying or PlayerHealth forbids pausing, as it does
        // while MenuScript has the dialogue box open.
        if (player.GetIsDying() == false && health.GetCanPause() == true)
        {
            if (gameIsPause == true)
            {
                Resume();
            }
            else
            {
                Pause();
            }
        }
    }
    void MiniMap()
    {
        // With a map collected, the guard pose and MiniMapActive take effect at once and the
        // freeze follows 0.2 seconds later in WaitTime; without one, the game freezes immediately
        // and the missing-map notice is shown.
        if (_canMiniMap == true)
        {
            StartCoroutine("WaitTime");
            FindObjectOfType<Player>().GetComponent<Animator>().SetBool("OnGuard", true);
            FindObjectOfType<Player>().MiniMapActive();
            FindObjectOfType<Player>().enabled = false;
        }
        else if (_canMiniMap == false)
        {
            timeController.SetActive(false);
            gameIsPause = true;
            _audioSource.Pause();
            FindObjectOfType<MenuScript>().WithOutMinimap();
            FindObjectOfType<Player>().enabled = false;
        }
    }
    IEnumerator WaitTime()
    {
        yield return new WaitForSeconds(0.2f);
        timeController.SetActive(false);
        gameIsPause = true;
        _audioSource.Pause();
        _audioSource.loop = false;
        FindObjectOfType<MenuScript>().MiniMapMenuOn();
    }
    public void MiniMapCatch()
    {
        _canMiniMap = true;
    }
    public void BossFight()
    {
        _isBossFight = true;
        SoundMaster(5);
    }
    public void BossFightEnd()
    {
        _isBossFight = false;
        SoundMaster(1);
    }
    public void SoundMaster(int code)
    {
        // Code 1 plays audio1 and clears the boss flag; codes 2 to 8 play audio2, audio3,
        // audioMenuStart, audioBoss, audioFinish, audioLevel2 and audioLevel3 in that order; any
        // other code leaves the music as it is.
        if (code == 1 && _isBossFight == false)
        {
            _audioSource.clip = audio1;
            _audioSource.Play();
        }
        else if (code == 1 && _isBossFight == true)
        {
            _audioSource.clip = audio1;
            _audioSource.Play();
            _isBossFight = false;
        }
        if (code == 2)
        {
            _audioSource.clip = audio2;
            _audioSource.Play();
        }
        if (code == 3)
        {
            _audioSource.clip = audio3;
            _audioSource.Play();
        }
        if (code == 4)
        {
            _audioSource.clip = audioMenuStart;
            _audioSource.Play();
        }
        if (code == 5)
        {
            _audioSource.clip = audioBoss;
            _audioSource.Play();
        }
        if (code == 6)
        {
            _audioSource.clip = audioFinish;
            _audioSource.Play();
        }
        if (code == 7)
        {
            _audioSource.clip = audioLevel2;
            _audioSource.Play();
        }
        if (code == 8)
        {
            _audioSource.clip = audioLevel3;
            _audioSource.Play();
        }
    }
    public void AudioStop()
    {
        _audioSource.Stop();
    }
    public void NextLevel()
    {
        nextLevel.SetActive(true);
    }
    void OnEnable()
    {
        controls.Gameplay.Enable();
    }

    void OnDisable()
    {
        controls.Gameplay.Disable();
    }
}
