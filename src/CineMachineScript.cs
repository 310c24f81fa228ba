/*
 * Shakes a Cinemachine camera through a static Instance, which holds the last script to wake.
 * CameraShake sets the Perlin noise amplitude and a timer, and Update counts the timer down and
 * sets the amplitude to zero when it runs out.
 */
using UnityEngine;
using Cinemachine;

public class CineMachineScript : MonoBehaviour{

    // Game object script
    public static CineMachineScript Instance { get; private set; }

    // Cinemachine virtual camera
    private CinemachineVirtualCamera _camera;
    private CinemachineBasicMultiChannelPerlin _cinemachineBasic;
    private float _shakeTimer;
    
    private void Awake() {
        _camera = GetComponent<CinemachineVirtualCamera>();
        _cinemachineBasic = _camera.GetCinemachineComponent<CinemachineBasicMultiChannelPerlin>();
        Instance = this;
    }

    public void CameraShake(float intensity, float time) {
        _cinemachineBasic.m_AmplitudeGain = intensity;
        _shakeTimer = time;
    }

    // Update is called once per frame
    private void Update() {
        if(_shakeTimer > 0) {
            _shakeTimer -= Time.deltaTime;
            // A new CameraShake call during a shake overwrites both values, so the newest
            // intensity and duration win.
            if(_shakeTimer <= 0) {
                _cinemachineBasic.m_AmplitudeGain = 0;
            }
        }
    }
}
