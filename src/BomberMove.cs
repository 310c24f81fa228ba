using UnityEngine;

/// <summary>
/// Empty behaviour with no effect on the object.
/// </summary>
public class BomberMove : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
