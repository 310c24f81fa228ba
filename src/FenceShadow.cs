using UnityEngine;

public class FenceShadow : MonoBehaviour
{
    #region Variables

    private bool _isShadow;
    private bool _canShadow;
    private Player player;
    public GameObject wall;
    public GameObject detector;
    #endregion



    #region Methods


    private void Awake()
    {
        player = FindObjectOfType<Player>();
    }

    void Update()
    {
        // Runs only when more than one object is tagged Player.
        if (GameObject.FindGameObjectsWithTag("Player").Length > 1)
        {
            _isShadow = player.GetInShadow();

            // When the player is behind the fence then the boolean turns true and removes the plane of collision and
            // activates the script to know when the player is over it and need to reduce the movement while its on top.
            // If the player is not behind the fence then makes the collider plane and sets false the conditions
            // to lower movement above the fence
            if (_isShadow == true)
            {
                if (wall != null)
                {
                    wall.SetActive(false);
                }
                if (detector != null)
                {
                    detector.SetActive(true);
                }
            }
            else
            {
                if (wall != null)
                {
                    wall.SetActive(true);
                }
                if (detector != null)
                {
                    detector.SetActive(false);
                }
            }
        }
    }
    #endregion
}
