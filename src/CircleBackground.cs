/*
 * Spins this object about the z axis at _angularSpeed degrees per second and wraps the angle back
 * to 0 at 360, so at a speed of 90 a full turn takes 4 seconds.
 */
using UnityEngine;

public class CircleBackground : MonoBehaviour
{

    [SerializeField]
    private float _angularSpeed;

    private float _angleRotation;


   

    private void Start()
    {
        
    }

    private void Update()
    {
        transform.rotation = Quaternion.Euler(0f, 0f, _angleRotation);
        _angleRotation += Time.deltaTime * _angularSpeed;

        if (_angleRotation >= 360)
        {
            _angleRotation = 0;
        }
    }
   
}
