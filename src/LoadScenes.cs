/*
 * Saves the current scene name through SaveSystem, and restores it by loading the saved LevelData
 * and switching to that scene by name.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadScenes : MonoBehaviour
{
    public string level;

    // Update is called once per frame
    void Update()
    {
        
    }

    public void SaveLevel()
    {
        SaveSystem.SaveScene(this);
    }
    
    public void LoadLevel()
    {
        LevelData data = SaveSystem.LoadLevel();

        level = data.level;

        // The scene is looked up by the name just read from the save.
        SceneManager.LoadScene(level);
        
    }
}
