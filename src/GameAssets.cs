/*
 * Lazily instantiates the GameAssets prefab loaded from Resources on first access and caches it
 * statically.
 */
using UnityEngine;

public class GameAssets : MonoBehaviour
{
    private static GameAssets _i;
    public static  GameAssets I
    {
        get
        {
            if(_i == null)
            {
                _i = Instantiate(Resources.Load<GameAssets>("GameAssets"));
            }
            return _i;
        }
    }
    public Transform popUpDamage;
}
