using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Falling hazard. Touching the player costs 25 health. Landing on the floor adds a point and
/// destroys the object 2 s later.
/// </summary>
public class badObject : MonoBehaviour
{
    Scene scene;
    bool landed;
   
    
    // Start is called before the first frame update
    void Start()
    {
        
        scene = SceneManager.GetActiveScene(); 
    }

    // Update is called once per frame
    void Update() 
    {
        
    }

    void OnCollisionEnter2D(Collision2D Coll)
    {
        if (Coll.gameObject.tag == "Player")
        {
            PlayerScript.Health -= 25;
        }
        // Only the first floor contact adds a point and starts the timer.
        if (Coll.gameObject.tag == "floor" && !landed)
        {
            landed = true;
            scoreManager.Score++;//if object collides with floor the score + 1;
            StartCoroutine(wait());
        }
    }

    IEnumerator wait()
    {
        yield return new WaitForSeconds(2);

        Destroy(gameObject);
    }
}
