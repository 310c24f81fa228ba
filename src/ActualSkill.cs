/*
 * Shows one active icon per skill group and passes each choice on to the Player and ItemsSelection
 * components found in the scene. BootsIcon handles boots choices 1 to 5, RedMagicIcon handles red
 * spells 1 to 3 and BlueMagic handles blue spells 1 to 3; each branch turns the chosen icon on and
 * its siblings off. Boots and red magic are linked: teleport or shadow boots clear red magic by
 * calling RedMagicIcon(10), and any red spell clears those two boots by calling BootsIcon(16).
 * Neither reset code calls back, so the exchange stops after one hop.
 */
using UnityEngine;
using UnityEngine.UI;

public class ActualSkill : MonoBehaviour
{
    [SerializeField]
    private GameObject _runIcon;
    [SerializeField]
    private GameObject _jumpIcon;
    [SerializeField]
    private GameObject _teleportIcon;
    [SerializeField]
    private GameObject _climbIcon;
    [SerializeField]
    private GameObject _shadowIcon;

    [SerializeField]
    private GameObject _fireballIcon;
    [SerializeField]
    private GameObject _explosionIcon;
    [SerializeField]
    private GameObject _flameIcon;

    [SerializeField]
    private GameObject _whirlwindIcon;
    [SerializeField]
    private GameObject _icebballIcon;
    [SerializeField]
    private GameObject _lightningIcon;

    void Start()
    {
        
    }

    private void Update()
    {
        
    }

    /// <summary>
    /// Each recognised value runs one block, and any other value changes nothing.
    /// Player.BootsMaster and ItemsSelection.BootsMasterIcon get the same number. Both are looked
    /// up with FindObjectOfType on every call, so one of each must exist in the scene.
    /// </summary>
    public void BootsIcon(int amount)
    {
        if (amount == 1)
        {
            _runIcon.SetActive(true);
            _jumpIcon.SetActive(false);
            _teleportIcon.SetActive(false);
            _climbIcon.SetActive(false);
            _shadowIcon.SetActive(false);
            FindObjectOfType<Player>().BootsMaster(amount);
            FindObjectOfType<ItemsSelection>().BootsMasterIcon(amount);
            
        }

        if (amount == 2)
        {
            _jumpIcon.SetActive(true);
            _runIcon.SetActive(false);
            _teleportIcon.SetActive(false);
            _climbIcon.SetActive(false);
            _shadowIcon.SetActive(false);
            FindObjectOfType<Player>().BootsMaster(amount);
            FindObjectOfType<ItemsSelection>().BootsMasterIcon(amount);
            
        }

        if (amount == 3)
        {
            _teleportIcon.SetActive(true);
            _jumpIcon.SetActive(false);
            _runIcon.SetActive(false);
            _climbIcon.SetActive(false);
            _shadowIcon.SetActive(false);
            FindObjectOfType<Player>().BootsMaster(amount);
            FindObjectOfType<ItemsSelection>().BootsMasterIcon(amount);
            // Teleport boots cannot be held together with red magic, so this hides every red icon
            // and sends 10 to the red magic handlers; RedMagicIcon(10) does not call back into
            // this method.
            RedMagicIcon(10);
        }

        if (amount == 4)
        {
            _climbIcon.SetActive(true);
            _jumpIcon.SetActive(false);
            _teleportIcon.SetActive(false);
            _runIcon.SetActive(false);
            _shadowIcon.SetActive(false);
            FindObjectOfType<Player>().BootsMaster(amount);
            FindObjectOfType<ItemsSelection>().BootsMasterIcon(amount);
            
        }

        if (amount == 5)
        {
            _shadowIcon.SetActive(true);
            _jumpIcon.SetActive(false);
            _teleportIcon.SetActive(false);
            _climbIcon.SetActive(false);
            _runIcon.SetActive(false);
            FindObjectOfType<Player>().BootsMaster(amount);
            FindObjectOfType<ItemsSelection>().BootsMasterIcon(amount);
            RedMagicIcon(10);
        }

        // Reset code sent by RedMagicIcon: only the teleport and shadow icons are hidden, so run,
        // jump or climb stay as they were. Example: with shadow boots on, RedMagicIcon(2) lands
        // here, hides the shadow icon and passes 16 to BootsMaster.
        if(amount == 16)
        {
            _teleportIcon.SetActive(false);
            _shadowIcon.SetActive(false);
            FindObjectOfType<Player>().BootsMaster(amount);
            FindObjectOfType<ItemsSelection>().BootsMasterIcon(amount);
        }
    }

    /// <summary>
    /// Shows the chosen red spell icon, hides the other two, and passes the value to
    /// Player.MagicMasterRed and ItemsSelection.RedMagicIcon. Values other than 1, 2, 3 and 10 do
    /// nothing.
    /// </summary>
    public void RedMagicIcon(int amount)
    {
        if(amount == 1)
        {
            _fireballIcon.SetActive(true);
            _explosionIcon.SetActive(false);
            _flameIcon.SetActive(false);
            FindObjectOfType<Player>().MagicMasterRed(amount);
            FindObjectOfType<ItemsSelection>().RedMagicIcon(amount);
            BootsIcon(16);
        }

        if(amount == 2)
        {
            _explosionIcon.SetActive(true);
            _fireballIcon.SetActive(false);
            _flameIcon.SetActive(false);
            FindObjectOfType<Player>().MagicMasterRed(amount);
            FindObjectOfType<ItemsSelection>().RedMagicIcon(amount);
            BootsIcon(16);
        }

        if(amount == 3)
        {
            _flameIcon.SetActive(true);
            _fireballIcon.SetActive(false);
            _explosionIcon.SetActive(false);
            FindObjectOfType<Player>().MagicMasterRed(amount);
            FindObjectOfType<ItemsSelection>().RedMagicIcon(amount);
            BootsIcon(16);
        }

        // Reset code used by BootsIcon for teleport and shadow boots: all three red icons go off
        // and no boots call follows, which keeps the two methods from calling each other again.
        if(amount == 10)
        {
            _flameIcon.SetActive(false);
            _fireballIcon.SetActive(false);
            _explosionIcon.SetActive(false);
            FindObjectOfType<Player>().MagicMasterRed(amount);
            FindObjectOfType<ItemsSelection>().RedMagicIcon(amount);
           
        }

        
    }

    /// <summary>
    /// Follows the same pattern for the three blue icons, in field order, and has no link to the
    /// boots group; values other than 1 to 3 do nothing.
    /// </summary>
    public void BlueMagic(int amount)
    {
        if(amount == 1)
        {
            _whirlwindIcon.SetActive(true);
            _icebballIcon.SetActive(false);
            _lightningIcon.SetActive(false);
            FindObjectOfType<Player>().MagicMasterBlue(amount);
            FindObjectOfType<ItemsSelection>().BlueMagicIcon(amount);
        }

        if (amount == 2)
        {
            _icebballIcon.SetActive(true);
            _whirlwindIcon.SetActive(false);
            _lightningIcon.SetActive(false);
            FindObjectOfType<Player>().MagicMasterBlue(amount);
            FindObjectOfType<ItemsSelection>().BlueMagicIcon(amount);
        }

        if (amount == 3)
        {
            _lightningIcon.SetActive(true);
            _icebballIcon.SetActive(false);
            _whirlwindIcon.SetActive(false);
            FindObjectOfType<Player>().MagicMasterBlue(amount);
            FindObjectOfType<ItemsSelection>().BlueMagicIcon(amount);
        }
    }
}
