using UnityEngine;

/// <summary>
/// Serializable snapshot of which keys, chests and bonfires in a level are already used, copied
/// from ObjectLevelsSpwan.
/// </summary>
[System.Serializable]//esta información se guardara en formato json, contiene toda la informacion de los assets de items, hace un reconcimiendo de la llave, cofre, y control o bonkFire que alla sido usado en el escenario
public class ItemsData
{
    public bool silverKey1;
    public bool silverKey2;
    public bool silverKey3;
    public bool silverKey4;
    public bool goldKey1;
    public bool goldKey2;
    public bool goldKey3;
    public bool goldKey4;


    public bool _silverChest1;
    public bool _silverChest2;
    public bool _silverChest3;
    public bool _silverChest4;
    public bool _goldenChest1;
    public bool _goldenChest2;
    public bool _goldenChest3;
    public bool _goldenChest4;

    public bool bonFire1;
    public bool bonFire2;
    public bool bonFire3;
    public bool bonFire4;
    public bool bonFire5;

    /// <summary>
    /// Copies each flag one by one; a new flag in ObjectLevelsSpwan must be added here too or it
    /// will not be saved.
    /// </summary>
    public ItemsData(ObjectLevelsSpwan items)//metodo donde se traen e igualan toda esa informacion, ejecutado por GameDataMenagerCheckPoint
    {
        silverKey1 = items.silverKey1;
        silverKey2 = items.silverKey2;
        silverKey3 = items.silverKey3;
        silverKey4 = items.silverKey4;
        goldKey1 = items.goldKey1;
        goldKey2 = items.goldKey2;
        goldKey3 = items.goldKey3;
        goldKey4 = items.goldKey4;


        _silverChest1 = items._silverChest1;
        _silverChest2 = items._silverChest2;
        _silverChest3 = items._silverChest3;
        _silverChest4 = items._silverChest4;
        _goldenChest1 = items._goldenChest1;
        _goldenChest2 = items._goldenChest2;
        _goldenChest3 = items._goldenChest3;
        _goldenChest4 = items._goldenChest4;

        bonFire1 = items.bonFire1;
        bonFire2 = items.bonFire2;
        bonFire3 = items.bonFire3;
        bonFire4 = items.bonFire4;       
        bonFire5 = items.bonFire5;
    }
}
