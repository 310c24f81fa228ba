using UnityEngine;
using UnityEngine.UI;
public class scoreManager : MonoBehaviour
{


    public Text scoreText;
    /// <summary>
    /// Static so hazards can add points without a reference. It resets to 0 whenever a scoreManager
    /// starts.
    /// </summary>
    public static int Score;
    // Start is called before the first frame update
    void Start()
    {
        Score = 0;
    }

    // Update is called once per frame
    void Update()
    {
        if (scoreText != null)
        {//check if the score text has been assigned
            scoreText.text = "Score: " + Score;
        }
       
    }
}
