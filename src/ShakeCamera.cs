/*
 * Shakes the camera through CineMachineScript.Instance while the player stays inside this trigger,
 * and stops the shake as soon as the player leaves.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ShakeCamera : MonoBehaviour
{
    [SerializeField] private float _amplitudShake;
    [SerializeField] private float _timeShake;
    /// <summary>
    /// Blocks restarts while a shake runs. ShakingCamera clears it one second before _timeShake
    /// ends, so a player who stays inside triggers a new shake.
    /// </summary>
    private bool _isShaking;
    
    void Start()
    {
        
    }

    void Update()
    {
        
    }
    
    private void OnTriggerStay2D(Collider2D collision)
    {
        if (collision.CompareTag("Player")&&gameObject.activeSelf&&!_isShaking)
        {
            _isShaking = true;
            StartCoroutine("ShakingCamera");
            CineMachineScript.Instance.CameraShake(_amplitudShake, _timeShake);
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.CompareTag("Player")&&gameObject.activeSelf)
        {
            _isShaking = false;
            StopCoroutine("ShakingCamera");
            CineMachineScript.Instance.CameraShake(0, 0);
        }
    }

    private IEnumerator ShakingCamera()
    {
        // Example: _timeShake 3 clears the flag after 2 s.
        yield return new WaitForSeconds(_timeShake-1);
        _isShaking = false;
    }
    
}
