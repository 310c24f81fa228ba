/*
 * Keeps the player's unlocked boots abilities, magics, items and orbs across scene reloads in
 * static flags. Messages from buttons call the Save methods, which set or clear the flags. Update
 * then switches on each inactive button whose flag is set, and for the necklace, leaf, sword and
 * minimap it also switches on the icon. The Icon methods choose which ability or magic icon is
 * shown. The minimap flag is tied to the level where it was found, through levelMinimap and the
 * Player component's level.
 */
using UnityEngine;

/// <summary>
/// This must sit on the same GameObject as a Player component, since Start and MiniMapIcon read its
/// level through GetComponent.
/// </summary>
public class ItemsSelection : MonoBehaviour //creados para guardar los botones y sus states cuando en reinicia la escena
{
    public GameObject runIcon;
    public GameObject jumpIcon;
    public GameObject teleportIcon;
    public GameObject climbIcon;
    public GameObject shadowIcon;
    public GameObject runButton;
    public GameObject jumpButton;
    public GameObject teleportButton;
    public GameObject climbButton;
    public GameObject shadowButton;

    public GameObject fireballIcon;
    public GameObject explosionIcon;
    public GameObject laserIcon;
    public GameObject fireballBuuton;
    public GameObject explosionBuuton;
    public GameObject laserButton;

    public GameObject whirlwindIcon;
    public GameObject iceBallIcon;
    public GameObject lightningIcon;
    public GameObject whirlwindButton;
    public GameObject iceBallButton;
    public GameObject lightningButton;

    public GameObject necklaceIcon;
    public GameObject leafIcon;
    public GameObject swordIcon;
    public GameObject minimapIcon;
    public GameObject necklaceButton;
    public GameObject leafButton;
    public GameObject swordButton;
    public GameObject minimapButton;

    public GameObject orbe1Button;
    public GameObject orbe2Button;
    public GameObject orbe3Button;
    public GameObject orbe4Button;
    public GameObject orbe5Button;

    /// <summary>
    /// Static fields belong to the type rather than to an instance, so they survive the reload that
    /// destroys and recreates this component; they become false again only when the methods below
    /// clear them.
    /// </summary>
    public static bool _runSave;
    public static bool _jumpSave;
    public static bool _teleportSave;
    public static bool _climbSave;
    public static bool _shadowSave;
    public static bool _fireballSave;
    public static bool _explosionSave;
    public static bool _laserSave;
    public static bool _whirlwindSave;
    public static bool _iceballSave;
    public static bool _lightningSave;
    public static bool _necklaceSave;
    public static bool _leafSave;
    public static bool _swordSave;
    public static bool _miniMapSave;

    public static bool _orbe1Save;
    public static bool _orbe2Save;
    public static bool _orbe3Save;
    public static bool _orbe4Save;
    public static bool _orbe5Save;

    /// <summary>
    /// Holds the level where the minimap was picked up, for comparison in Start after a reload.
    /// </summary>
    public static string levelMinimap;

    /// <summary>
    /// Whether this is the level where the minimap was found.
    /// </summary>
    private bool _sameLevel;

    private void Awake()
    {
        _sameLevel = false;
    }

    private void Start()
    {
        // String equality compares values: if the minimap was found in level A, reloading A calls
        // MiniMapIcon to restore the flag, while loading any other level leaves _sameLevel false
        // and clears the flag.
        if(levelMinimap == gameObject.GetComponent<Player>().level)
        {
            MiniMapIcon();
            _sameLevel = true;
        }
        // The unlocked abilities, magic, necklace, leaf, sword and orbs stay; the minimap is
        // cleared on any other level.
        if (_sameLevel == false)
            _miniMapSave = false;
    }

    /// <summary>
    /// Update only ever turns buttons on, and the activeSelf test skips buttons already active; a
    /// flag cleared by a reset method does not hide a button that is already shown.
    /// </summary>
    private void Update()
    {
        if (_runSave && !runButton.activeSelf)
        {
            runButton.SetActive(true);
        }
        if (_jumpSave && !jumpButton.activeSelf)
        {
            jumpButton.SetActive(true);
        }
        if (_teleportSave && !teleportButton.activeSelf)
        {
            teleportButton.SetActive(true);
        }
        if (_climbSave && !climbButton.activeSelf)
        {
            climbButton.SetActive(true);
        }
        if (_shadowSave && !shadowButton.activeSelf)
        {
            shadowButton.SetActive(true);
        }
        if (_fireballSave && !fireballBuuton.activeSelf)
        {
            fireballBuuton.SetActive(true);
        }
        if (_explosionSave && !explosionBuuton.activeSelf)
        {
            explosionBuuton.SetActive(true);
        }
        if (_laserSave && !laserButton.activeSelf)
        {
            laserButton.SetActive(true);
        }
        if (_whirlwindSave && !whirlwindButton.activeSelf)
        {
            whirlwindButton.SetActive(true);
        }
        if (_iceballSave && !iceBallButton.activeSelf)
        {
            iceBallButton.SetActive(true);
        }
        if (_lightningSave && !lightningButton.activeSelf)
        {
            lightningButton.SetActive(true);
        }
        if(_orbe1Save && !orbe1Button.activeSelf)
        {
            orbe1Button.SetActive(true);
        }
        if (_orbe2Save && !orbe2Button.activeSelf)
        {
            orbe2Button.SetActive(true);
        }
        if (_orbe3Save && !orbe3Button.activeSelf)
        {
            orbe3Button.SetActive(true);
        }
        if (_orbe4Save && !orbe4Button.activeSelf)
        {
            orbe4Button.SetActive(true);
        }
        if (_orbe5Save && !orbe5Button.activeSelf)
        {
            orbe5Button.SetActive(true);
        }
        // For these four items the icon is switched on together with its button, and only while
        // the button was still inactive; ability and magic icons are left to the Icon methods.
        if (_necklaceSave && !necklaceButton.activeSelf)
        {
            necklaceButton.SetActive(true);
            necklaceIcon.SetActive(true);
        }
        if (_leafSave && !leafButton.activeSelf)
        {
            leafButton.SetActive(true);
            leafIcon.SetActive(true);
        }
        if (_swordSave && !swordButton.activeSelf)
        {
            swordButton.SetActive(true);
            swordIcon.SetActive(true);
        }
        if(_miniMapSave && !minimapButton.activeSelf)
        {
            minimapButton.SetActive(true);
            minimapIcon.SetActive(true);
        }
    }

    /// <summary>
    /// Amount 10 clears all five boots flags, and 1 to 5 set run, jump, teleport, climb and shadow;
    /// other values change nothing. Flags add up, so sending 1 and then 3 leaves both run and
    /// teleport saved.
    /// </summary>
    public void BootsMasterSave(int amount) //se recibe por sendMessage de un boton, evaluuando por el amount coloca true o false, para guardar que botones ya estan activos
    {                                       
        if (amount == 10)
        {
            _runSave = false;
            _jumpSave = false;
            _teleportSave = false;
            _climbSave = false;
            _shadowSave = false;
        }
        if (amount == 1)
        {
            _runSave = true;
        }
        if (amount == 2)
        {
            _jumpSave = true;
        }
        if (amount == 3)
        {
            _teleportSave = true;
        }
        if (amount == 4)
        {
            _climbSave = true;
        }
        if (amount == 5)
        {
            _shadowSave = true;
        }
    }
    /// <summary>
    /// Amount 10 clears the three red flags, and 1 to 3 set fireball, explosion and laser.
    /// </summary>
    public void RedMagicMasterSave(int amount)//se recibe por sendMessage de un boton, evaluuando por el amount coloca true o false, para guardar que botones ya estan activos
    {
        if (amount == 10)
        {
            _fireballSave = false;
            _explosionSave = false;
            _laserSave = false;
        }
        if (amount == 1)
        {
            _fireballSave = true;
        }
        if (amount == 2)
        {
            _explosionSave = true;
        }
        if (amount == 3)
        {
            _laserSave = true;
        }
    }
    /// <summary>
    /// The clearing value here is 0, not 10; 1 to 3 set whirlwind, ice ball and lightning.
    /// </summary>
    public void BlueMagicMasterSave(int amount)//se recibe por sendMessage de un boton, evaluuando por el amount coloca true o false, para guardar que botones ya estan activos
    {
        if (amount == 0)
        {
            _whirlwindSave = false;
            _iceballSave = false;
            _lightningSave = false;
        }
        if (amount == 1)
        {
            _whirlwindSave = true;
        }
        if (amount == 2)
        {
            _iceballSave = true;
        }
        if (amount == 3)
        {
            _lightningSave = true;
        }
    }
    /// <summary>
    /// Amount 0 hides all five icons and 16 hides only teleport and shadow. Run, jump and climb
    /// replace one another, as do teleport and shadow: 4 shows climb and hides run and jump, but
    /// leaves teleport and shadow as they were.
    /// </summary>
    public void BootsMasterIcon(int amount)//se recibe por sendMessage de un boton, evaluuando por el amount coloca true o false
    {
        if (amount == 0)
        {
            runIcon.SetActive(false);
            jumpIcon.SetActive(false);
            teleportIcon.SetActive(false);
            climbIcon.SetActive(false);
            shadowIcon.SetActive(false);
        }
        if (amount == 1)
        {
            runIcon.SetActive(true);
            jumpIcon.SetActive(false);
            climbIcon.SetActive(false);
        }
        if (amount == 2)
        {
            jumpIcon.SetActive(true);
            runIcon.SetActive(false);
            climbIcon.SetActive(false);
        }
        if (amount == 3)
        {
            teleportIcon.SetActive(true);
            shadowIcon.SetActive(false);
        }
        if (amount == 4)
        {
            climbIcon.SetActive(true);
            runIcon.SetActive(false);
            jumpIcon.SetActive(false);
        }
        if (amount == 5)
        {
            shadowIcon.SetActive(true);
            teleportIcon.SetActive(false);
        }
        if (amount == 16)
        {
            shadowIcon.SetActive(false);
            teleportIcon.SetActive(false);
        }
    }
    /// <summary>
    /// Shows one of the three red icons and hides the other two; 10 hides all three.
    /// </summary>
    public void RedMagicIcon(int amount)//se recibe por sendMessage de un boton, evaluuando por el amount coloca true o false
    {
        if (amount == 10)
        {
            fireballIcon.SetActive(false);
            explosionIcon.SetActive(false);
            laserIcon.SetActive(false);
        }
        if (amount == 1)
        {
            fireballIcon.SetActive(true);
            explosionIcon.SetActive(false);
            laserIcon.SetActive(false);
        }
        if (amount == 2)
        {
            explosionIcon.SetActive(true);
            fireballIcon.SetActive(false);
            laserIcon.SetActive(false);
        }
        if (amount == 3)
        {
            laserIcon.SetActive(true);
            fireballIcon.SetActive(false);
            explosionIcon.SetActive(false);
        }
    }
    /// <summary>
    /// Shows one of the three blue icons and hides the other two; 4 hides all three.
    /// </summary>
    public void BlueMagicIcon(int amount)//se recibe por sendMessage de un boton, evaluuando por el amount coloca true o false
    {
        if (amount == 4)
        {
            whirlwindIcon.SetActive(false);
            iceBallIcon.SetActive(false);
            lightningIcon.SetActive(false);
        }
        if (amount == 1)
        {
            whirlwindIcon.SetActive(true);
            iceBallIcon.SetActive(false);
            lightningIcon.SetActive(false);
        }
        if (amount == 2)
        {
            whirlwindIcon.SetActive(false);
            iceBallIcon.SetActive(true);
            lightningIcon.SetActive(false);
        }
        if (amount == 3)
        {
            whirlwindIcon.SetActive(false);
            iceBallIcon.SetActive(false);
            lightningIcon.SetActive(true);
        }
    }
    /// <summary>
    /// The amount is ignored, so any call sets the flag, and Update then shows both the necklace
    /// button and its icon.
    /// </summary>
    public void MagicMasterNecklace(int amount)
    {
        _necklaceSave = true;
    }
    public void LeafProtectionIcon()
    {
        _leafSave = true;
    }
    public void SwordUpIcon()
    {
        _swordSave = true;
    }
    /// <summary>
    /// The level is always recorded, even when the GameObject is inactive, but the flag is set only
    /// while it is active; Start calls this to restore the minimap after a reload of the same
    /// level.
    /// </summary>
    public void MiniMapIcon()
    {
        if (gameObject.activeSelf)
        {
            _miniMapSave = true;
        }
        levelMinimap = gameObject.GetComponent<Player>().level;
        _sameLevel = true;
    }
    /// <summary>
    /// Each of 1 to 5 sets one orb flag; nothing here clears them, so collected orbs stay saved.
    /// </summary>
    public void OrbesIcon(int amount)
    {
        if(amount == 1)
        {
            _orbe1Save = true;
        }
        if (amount == 2)
        {
            _orbe2Save = true;
        }
        if (amount == 3)
        {
            _orbe3Save = true;
        }
        if (amount == 4)
        {
            _orbe4Save = true;
        }
        if (amount == 5)
        {
            _orbe5Save = true;
        }
    }
}
