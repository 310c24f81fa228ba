/*
 * Ends a level when the player enters its trigger. It asks for the total souls, waits two seconds
 * after a sound request, then stops the time controller, calls the menu's resume and
 * level-complete methods, and shows the stage-complete object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class NextLevel : MonoBehaviour
{
    public GameObject stageComplete;
    public GameObject timeController;

    public IEnumerator LevelFinish()
    {
        // The message goes to this object and its parents; a receiver taking an int handles code
        // 6.
        this.gameObject.SendMessageUpwards("SoundMaster", 6);

        // WaitForSeconds uses scaled time, so the delay only passes while the time scale is above
        // zero.
        yield return new WaitForSeconds(2.0f);
        timeController.SetActive(false);
        FindObjectOfType<MenuScript>().ResumeGame();
        FindObjectOfType<MenuScript>().LevelCompleteMenu();
        stageComplete.gameObject.SetActive(true);
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (this.gameObject.activeSelf == true)
        {
            if (collision.CompareTag("Player") && this.gameObject.activeSelf == true)
            {
                // Each entry starts another LevelFinish run, and nothing here prevents a second
                // one.
                StartCoroutine("LevelFinish");
                collision.SendMessageUpwards("TotalSouls");
            }

        }
    }
}
