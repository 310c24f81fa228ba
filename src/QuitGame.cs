/*
 * Closes the application and logs a message; in the editor only the log appears.
 */
using UnityEngine;

public class QuitGame : MonoBehaviour
{
    public void Quit()
    {
        Application.Quit();
        Debug.Log("You've just exit the GAME");
    }
}
