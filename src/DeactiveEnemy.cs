using UnityEngine;

/// <summary>
/// Removes any object tagged Enemy that enters this trigger.
/// </summary>
public class DeactiveEnemy : MonoBehaviour
{
    void Start()
    {

    }


    void Update()
    {
    }


    // When an enemy enters the tile and its tagged as enemy then destroies it
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Enemy"))
        {
            Destroy(collision.gameObject);
        }
    }
}
