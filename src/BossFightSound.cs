using UnityEngine;

/// <summary>
/// One-shot trigger that starts the boss-fight music when the player enters.
/// </summary>
public class BossFightSound : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if((GameObject.FindGameObjectsWithTag("Player")).Length != 0)
        {
            if (collision.CompareTag("Player") && this.gameObject.activeSelf)
            {
                gameObject.SendMessageUpwards("BossFight");
                // Disabling itself keeps the message from being sent again.
                this.gameObject.SetActive(false);
            }
        }
    }
}
