using UnityEngine;

public class turnOffOnDelay : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Hides this object 2 s after Start. The string must match the method name.
        Invoke("turnOffAfterDelay", 2);//invoke function allows to delay before object is deactivated
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    void turnOffAfterDelay()
	{       
        gameObject.SetActive(false);//turn off the object 
	}
}
