/*
 * Serializable snapshot holding the scene name copied from LoadScenes.
 */
using UnityEngine;

[System.Serializable]
public class LevelData 
{
    public string level;

    public LevelData(LoadScenes scene)
    {
        level = scene.level;

    }
}
