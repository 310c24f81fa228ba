/*
 * A trigger that hands the view to a Cinemachine virtual camera behind a cross-fade. When a Player
 * enters with _power at 0, the fade starts, and half a second later the camera's priority rises to
 * 100 so Cinemachine prefers it. Leaving drops the priority to 10 at once and ends the fade two
 * seconds later. _isStopping stays true from entry until that end.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CameraManager : MonoBehaviour
{
    public GameObject virtualCamera;
    public GameObject crossFade;
    public GameObject player;

    [SerializeField]
    private int _power;
    public bool _isStopping;

    private void Start()
    {
        _isStopping = false;
    }

    private void Update()
    {
        
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player") && _power == 0)
        {
            StartCoroutine("CameraActivating");
        }

       
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag("Player"))
        {
            StartCoroutine("ChangingPlace");
        }
    }

    IEnumerator CameraActivating()
    {
        _isStopping = true;
        crossFade.GetComponent<LevelLoader>().LoadScenes();
        yield return new WaitForSeconds(.5f);
        virtualCamera.GetComponent<Cinemachine.CinemachineVirtualCamera>().Priority = 100;
    }

    IEnumerator ChangingPlace()
    {
        virtualCamera.GetComponent<Cinemachine.CinemachineVirtualCamera>().Priority = 10;
        yield return new WaitForSeconds(2);
        crossFade.GetComponent<LevelLoader>().Dying();
        _isStopping = false;
    }
}
