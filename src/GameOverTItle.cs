using UnityEngine;

public class GameOverTItle : MonoBehaviour
{
    public GameObject gameOverMenu;
    // Start is called before the first frame update
    void Start()
    {
    }
    /// <summary>
    /// Update is called every frame, if the MonoBehaviour is enabled.
    /// </summary>
    void Update()
    {
    }
    /// <summary>
    /// Hides this title and shows the game-over menu in its place.
    /// </summary>
    public void RetryMenu()
    {
        gameObject.SetActive(false);
        gameOverMenu.SetActive(true);
    }
}
