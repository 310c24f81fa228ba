using System.IO;
using UnityEngine;

/// <summary>
/// Saves and loads the player, level and items snapshots as JSON, one file each under
/// Application.persistentDataPath.
/// </summary>
public static class SaveSystem
{
    public static void SavePlayer(Player player)
    {
        Save("player.json", new PlayerData(player));
    }

    public static PlayerData LoadPlayer()
    {
        return Load<PlayerData>("player.json");
    }

    public static void SaveScene(LoadScenes scene)
    {
        Save("level.json", new LevelData(scene));
    }

    public static LevelData LoadLevel()
    {
        return Load<LevelData>("level.json");
    }

    public static void SaveItems(ObjectLevelsSpwan items)
    {
        Save("items.json", new ItemsData(items));
    }

    public static ItemsData LoadItems()
    {
        return Load<ItemsData>("items.json");
    }

    private static void Save(string fileName, object data)
    {
        File.WriteAllText(Path.Combine(Application.persistentDataPath, fileName), JsonUtility.ToJson(data));
    }

    /// <summary>
    /// With no file it logs an error and returns null; the callers do not check for it.
    /// </summary>
    private static T Load<T>(string fileName) where T : class
    {
        string path = Path.Combine(Application.persistentDataPath, fileName);
        if (File.Exists(path))
        {
            return JsonUtility.FromJson<T>(File.ReadAllText(path));
        }
        Debug.LogError("Save file not found in " + path);
        return null;
    }
}
