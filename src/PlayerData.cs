/*
 * Builds a serializable snapshot of the player's saved state from a Player instance. It copies
 * counters, keys and flags one to one. Position and magicSave are split into three-element float
 * arrays, so the saved form holds only primitive types.
 */
using UnityEngine;

[System.Serializable]
public class PlayerData 
{
    public float souls;
    public float leafProtection;
    public int boots;
    public int magicMasterBlue;
    public int magicMasterRed;
    public int magicMasterNeck;
    public int silverKey;
    public int goldenKey;
    public int leafSelector;
    /// <summary>
    /// Index 0 is x, 1 is y and 2 is z of the transform position at save time.
    /// </summary>
    public float[] position;
    /// <summary>
    /// Holds magicSave's x, y and z at indexes 0 to 2.
    /// </summary>
    public float[] magic;
    public bool minimap;
    public bool sword;
    public PlayerData(Player player)
    {
        boots = player.bootsSave;
        magicMasterBlue = player.magicMasterBlue;
        magicMasterRed = player.magicMasterRed;
        magicMasterNeck = player.magicMasterNeck;
        souls = player.soulsSave;
        silverKey = player.silverKey;
        goldenKey = player.goldKey;
        leafProtection = player.protectionLeaf;
        leafSelector = player.leafSelector;
        minimap = player.miniMapSave;
        sword = player.swordState;

        position = new float[3];
        position[0] = player.transform.position.x;
        position[1] = player.transform.position.y;
        position[2] = player.transform.position.z;

        magic = new float[3];
        magic[0] = player.magicSave.x;
        magic[1] = player.magicSave.y;
        magic[2] = player.magicSave.z;
    }
}
