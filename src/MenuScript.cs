/*
 * Opens and closes the game's UI panels and keeps controller navigation working inside them. Each
 * open method activates one panel, may play the accept clip, and moves the EventSystem selection
 * to that panel's first button. ResumeGame closes most panels in one call, and the minimap methods
 * handle the map and missing-map panels. A static field keeps the chosen language for later
 * instances. While the dialogue box is open, the player is kept from opening the minimap or
 * pausing.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;

public class MenuScript : MonoBehaviour
{
    private AudioSource _audio;
    [SerializeField] private float _timeWaiting;
    [SerializeField] private bool _mainScreen;
    /// <summary>
    /// Read only in Start, where it decides whether the start clip plays.
    /// </summary>
    private bool _isPlaying;
    private PlayerControl controls;
    private Player player;
    private PlayerHealth health;
    public AudioClip audioUpDown;
    public AudioClip audioAccept;
    public AudioClip audioBack;
    public AudioClip audioStart;

    public int language;
    private int _languageSelection;
    /// <summary>
    /// Static so the choice outlives this object; Start copies it into language, and
    /// LanguageSelection writes both.
    /// </summary>
    private static int _language = 0;

    // UI MENUS
    public GameObject firstSelection;
    /// <summary>
    /// Each Selection object is the button given focus when its matching panel opens.
    /// </summary>
    public GameObject controllerSelection;
    public GameObject gamepadSelection;
    public GameObject keyboardSelection;
    public GameObject languageSelection;
    public GameObject itemSelection;
    public GameObject historySelection;
    public GameObject levelSelection;
    public GameObject deathSelection;
    public GameObject levelCompleteSelection;
    public GameObject saveSelection;
    public GameObject loadSelection;
    public GameObject powerUpSelection1;
    public GameObject powerUpSelection2;
    public GameObject powerUpSelection3;
    public GameObject powerUpSelection4;
    public GameObject dialogueBoxSelection;
    public GameObject textSpeedSlection;
    public GameObject quitGameSelection;
    //1
    public GameObject firstMenu;
    //2
    public GameObject controllerMenu;
    public GameObject gamepadMenu;
    public GameObject keyboardMenu;
    public GameObject languageMenu;
    public GameObject itemMenu;
    public GameObject historyMenu;
    //3
    public GameObject selectionMenu;
    public GameObject miniMap;
    public GameObject deathMenu;
    public GameObject levelCompleteMenu;
    public GameObject miniMapMissing;
    public GameObject saveMenu;
    public GameObject loadMenu;
    public GameObject logo;
    public GameObject startMenu;
    public GameObject powerUpMenu1;
    public GameObject powerUpMenu2;
    public GameObject powerUpMenu3;
    public GameObject powerUpMenu4;
    public GameObject dialogueBoxMenu;
    public GameObject textSpeedMenu;
    public GameObject quitGameMenu;

    void Awake()
    {
        _audio = GetComponent<AudioSource>();
        // Found once here, so Update needs both to exist in the scene when the menu wakes.
        player = FindObjectOfType<Player>();
        health = FindObjectOfType<PlayerHealth>();
    }
    void Start()
    {
        if (_isPlaying == false)
        {
            _audio.clip = audioStart;
            _audio.Play();
        }
        language = _language;
    }

    // Update is called once per frame
    void Update()
    {
        // Blocks the minimap and pausing on every frame the dialogue box is active; this class
        // never sets either back to true.
        if (dialogueBoxMenu.activeSelf == true)
        {
            player.SetCanMiniMap(false);
            health.SetCanPause(false);
        }
    }

    //UI Menus
    public void FirstMenu()
    {
        // Opening a panel never closes the one under it; panels stack until ResumeGame hides them.
        firstMenu.SetActive(true);
        // Clearing the selection first makes the next call a real change, so the first button is
        // selected even if it was already selected before the panel was hidden.
        EventSystem.current.SetSelectedGameObject(null);
        EventSystem.current.SetSelectedGameObject(firstSelection);
    }
    public void ControllerMenu()
    {
        controllerMenu.SetActive(true);
        // The controller, gamepad, keyboard, language, item, level, history, save and load panels
        // play the accept clip; the power-up, dialogue, text speed, quit, death and level-complete
        // panels open silently.
        _audio.PlayOneShot(audioAccept);
        EventSystem.current.SetSelectedGameObject(null);
        EventSystem.current.SetSelectedGameObject(controllerSelection);
    }
    public void GamepadMenu()
    {
        gamepadMenu.SetActive(true);
        _audio.PlayOneShot(audioAccept);
        EventSystem.current.SetSelectedGameObject(null);
        EventSystem.current.SetSelectedGameObject(gamepadSelection);
    }
    public void KeyboardMenu()
    {
        keyboardMenu.SetActive(true);
        _audio.PlayOneShot(audioAccept);
        EventSystem.current.SetSelectedGameObject(null);
        EventSystem.current.SetSelectedGameObject(keyboardSelection);
    }
    public void LanguageMenu()
    {
        languageMenu.SetActive(true);
        _audio.PlayOneShot(audioAccept);
        EventSystem.current.SetSelectedGameObject(null);
        EventSystem.current.SetSelectedGameObject(languageSelection);
    }
    public void ItemMenu()
    {
        itemMenu.SetActive(true);
        _audio.PlayOneShot(audioAccept);
        EventSystem.current.SetSelectedGameObject(null);
        EventSystem.current.SetSelectedGameObject(itemSelection);
    }
    public void LevelMenu()
    {
        selectionMenu.SetActive(true);
        _audio.PlayOneShot(audioAccept);
        EventSystem.current.SetSelectedGameObject(null);
        EventSystem.current.SetSelectedGameObject(levelSelection);
    }
    public void HistoryMenu()
    {
        historyMenu.SetActive(true);
        _audio.PlayOneShot(audioAccept);
        EventSystem.current.SetSelectedGameObject(null);
        EventSystem.current.SetSelectedGameObject(historySelection);
    }
    public void PowerUpMenu1()
    {
        powerUpMenu1.SetActive(true);
        EventSystem.current.SetSelectedGameObject(null);
        EventSystem.current.SetSelectedGameObject(powerUpSelection1);
    }
    public void PowerUpMenu2()
    {
        powerUpMenu2.SetActive(true);
        EventSystem.current.SetSelectedGameObject(null);
        EventSystem.current.SetSelectedGameObject(powerUpSelection2);
    }
    public void PowerUpMenu3()
    {
        powerUpMenu3.SetActive(true);
        EventSystem.current.SetSelectedGameObject(null);
        EventSystem.current.SetSelectedGameObject(powerUpSelection3);
    }
    public void PowerUpMenu4()
    {
        powerUpMenu4.SetActive(true);
        EventSystem.current.SetSelectedGameObject(null);
        EventSystem.current.SetSelectedGameObject(powerUpSelection4);
    }
    public void DialogueMenu()
    {
        dialogueBoxMenu.SetActive(true);
        EventSystem.current.SetSelectedGameObject(null);
        EventSystem.current.SetSelectedGameObject(dialogueBoxSelection);
    }
    public void TextSpeedMenu()
    {
        textSpeedMenu.SetActive(true);
        EventSystem.current.SetSelectedGameObject(null);
        EventSystem.current.SetSelectedGameObject(textSpeedSlection);
    }
    public void QuitGameMenu()
    {
        quitGameMenu.SetActive(true);
        EventSystem.current.SetSelectedGameObject(null);
        EventSystem.current.SetSelectedGameObject(quitGameSelection);
    }
    public void DeathMenu()
    {
        deathMenu.SetActive(true);
        EventSystem.current.SetSelectedGameObject(null);
        EventSystem.current.SetSelectedGameObject(deathSelection);
    }
    public void LevelCompleteMenu()
    {
        levelCompleteMenu.SetActive(true);
        EventSystem.current.SetSelectedGameObject(null);
        EventSystem.current.SetSelectedGameObject(levelCompleteSelection);
    }
    public void ResumeGame()
    {
        // Hides every panel the open methods show except the level selection, death and
        // level-complete panels, which stay as they are; the minimap is hidden by MiniMapMenuOff.
        firstMenu.SetActive(false);
        controllerMenu.SetActive(false);
        gamepadMenu.SetActive(false);
        keyboardMenu.SetActive(false);
        itemMenu.SetActive(false);
        historyMenu.SetActive(false);
        saveMenu.SetActive(false);
        loadMenu.SetActive(false);
        powerUpMenu1.SetActive(false);
        powerUpMenu2.SetActive(false);
        powerUpMenu3.SetActive(false);
        powerUpMenu4.SetActive(false);
        dialogueBoxMenu.SetActive(false);
        textSpeedMenu.SetActive(false);
        quitGameMenu.SetActive(false);
        languageMenu.SetActive(false);
    }
    public void MiniMapMenuOn()
    {
        miniMap.SetActive(true);
    }
    public void MiniMapMenuOff()
    {
        // Also hides the missing-map notice, so one call clears whichever of the two map panels
        // was showing.
        miniMap.SetActive(false);
        miniMapMissing.SetActive(false);
    }
    public void WithOutMinimap()
    {
        // Called by PauseGame.MiniMap when no map has been picked up; MiniMapMenuOff hides it
        // again.
        miniMapMissing.SetActive(true);
    }
    public void LanguageSelection(int selection)
    {
        // Any integer is stored as given; e.g. LanguageSelection(1) makes every MenuScript created
        // later start with language 1.
        language = selection;
        _language = language;
    }
    public void SaveGameMenu()
    {
        saveMenu.SetActive(true);
        _audio.PlayOneShot(audioAccept);
        EventSystem.current.SetSelectedGameObject(null);
        EventSystem.current.SetSelectedGameObject(saveSelection);
    }
    public void LoadGameMenu()
    {
        loadMenu.SetActive(true);
        _audio.PlayOneShot(audioAccept);
        EventSystem.current.SetSelectedGameObject(null);
        EventSystem.current.SetSelectedGameObject(loadSelection);
    }
    public void MenuActive()
    {
        // Has an effect only if called before this object's Start runs: clearing _isPlaying lets
        // the start clip play, and MenuDeactive setting it skips the clip.
        _isPlaying = false;
    }
    public void MenuDeactive()
    {
        _isPlaying = true;
    }
    IEnumerator LogoStarting()
    {
        // Waits _timeWaiting seconds only on the main screen and otherwise ends at once; either
        // way it finishes by stopping coroutines started under this name.
        if (_mainScreen == true)
        {
            yield return new WaitForSeconds(_timeWaiting);
        }
        StopCoroutine("LogoStarting");
    }
}
