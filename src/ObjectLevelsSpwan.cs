/*
 * Keeps per-level progress flags: four silver keys, four gold keys, four silver chests, four
 * golden chests and five bonfire checkpoints. Pickup and chest scripts report an index through the
 * Stocking methods, and OpenChest and OpenChestGold read the chest flags each frame to show chests
 * that were already opened. SaveItems hands the whole component to SaveSystem, and LoadItems
 * overwrites all twenty-one flags from the stored ItemsData. The Stocking methods only ever set
 * flags to true; LoadItems is the only place that can clear them.
 */
using UnityEngine;

public class ObjectLevelsSpwan : MonoBehaviour
{
    //Key
    public bool silverKey1;
    public bool silverKey2;
    public bool silverKey3;
    public bool silverKey4;
    //GoldenKey
    public bool goldKey1;
    public bool goldKey2;
    public bool goldKey3;
    public bool goldKey4;
    //Chest
    public bool _silverChest1;
    public bool _silverChest2;
    public bool _silverChest3;
    public bool _silverChest4;
    //Goldenchest
    public bool _goldenChest1;
    public bool _goldenChest2;
    public bool _goldenChest3;
    public bool _goldenChest4;
    //CheckPoint
    public bool bonFire1;
    public bool bonFire2;
    public bool bonFire3;
    public bool bonFire4;
    public bool bonFire5;


    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// amount is an index from 1 to 4, not a count: 3 sets silverKey3 only. Values outside 1–4
    /// change nothing, and repeat calls are harmless.
    /// </summary>
    public void StockingSilverKey(int amount)
    {
        if(amount == 1)
        {
            silverKey1 = true;

        }
        if (amount == 2)
        {
            silverKey2 = true;

        }
        if (amount == 3)
        {
            silverKey3 = true;

        }
        if (amount == 4)
        {
            silverKey4 = true;

        }
    }
    /// <summary>
    /// Same index rule for the gold key flags, 1 to 4.
    /// </summary>
    public void StockingGoldenKey(int amount)
    {
        if (amount == 1)
        {
            goldKey1 = true;

        }
        if (amount == 2)
        {
            goldKey2 = true;

        }
        if (amount == 3)
        {
            goldKey3 = true;

        }
        if (amount == 4)
        {
            goldKey4 = true;

        }
    }

    /// <summary>
    /// Called by OpenChest with its _selector, so a chest with selector 2 sets _silverChest2, which
    /// that chest then reads back each frame.
    /// </summary>
    public void StockingSilverChest(int amount)
    {
        if (amount == 1)
        {
            _silverChest1 = true;

        }
        if (amount == 2)
        {
            _silverChest2 = true;

        }
        if (amount == 3)
        {
            _silverChest3 = true;

        }
        if (amount == 4)
        {
            _silverChest4 = true;

        }
    }

    /// <summary>
    /// Called by OpenChestGold with its _selector; only 1 to 4 set a flag.
    /// </summary>
    public void StockingGoldenChest(int amount)
    {
        if (amount == 1)
        {
            _goldenChest1 = true;

        }
        if (amount == 2)
        {
            _goldenChest2 = true;

        }
        if (amount == 3)
        {
            _goldenChest3 = true;

        }
        if (amount == 4)
        {
            _goldenChest4 = true;

        }
    }

    /// <summary>
    /// Checkpoints go up to 5; any other value is ignored.
    /// </summary>
    public void StockingCheckPoint(int amount)
    {
        if(amount == 1)
        {
            bonFire1 = true;
        }
        if(amount == 2)
        {
            bonFire2 = true;
        }
        if(amount == 3)
        {
            bonFire3 = true;
        }
        if(amount == 4)
        {
            bonFire4 = true;
        }
        if(amount == 5)
        {
            bonFire5 = true;
        }
    }


    /// <summary>
    /// SaveSystem receives this component and reads the flags from it.
    /// </summary>
    public void SaveItems()
    {
        SaveSystem.SaveItems(this);
    }
    /// <summary>
    /// Every flag is replaced by its stored value, so flags set since the last save are lost if
    /// they were false in the file.
    /// </summary>
    public void LoadItems()
    {
        ItemsData data = SaveSystem.LoadItems();

        //Keys
        silverKey1 = data.silverKey1;
        silverKey2 = data.silverKey2;
        silverKey3 = data.silverKey3;
        silverKey4 = data.silverKey4;
        //GoldenKeys
        goldKey1 = data.goldKey1;
        goldKey2 = data.goldKey2;
        goldKey3 = data.goldKey3;
        goldKey4 = data.goldKey4;
        //Chest
        _silverChest1 = data._silverChest1;
        _silverChest2 = data._silverChest2;
        _silverChest3 = data._silverChest3;
        _silverChest4 = data._silverChest4;
        //GoldenChest
        _goldenChest1 = data._goldenChest1;
        _goldenChest2 = data._goldenChest2;
        _goldenChest3 = data._goldenChest3;
        _goldenChest4 = data._goldenChest4;
        //CheckPoint
        bonFire1 = data.bonFire1;
        bonFire2 = data.bonFire2;
        bonFire3 = data.bonFire3;
        bonFire4 = data.bonFire4;
        bonFire5 = data.bonFire5;

    }
}
