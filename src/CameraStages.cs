/*
 * Moves the player between two stage areas behind a cross-fade. Entering the trigger starts
 * ChangingStageLefttoRight, and _isChanging keeps repeated trigger hits from starting it twice.
 * Each transition tells Player it is changing stage, fades in, raises the target camera to
 * priority 100 and teleports the player. It then fades out, lowers and hides the old camera, and
 * tells Player the stage has started. Cameras and points may be left unset, in which case those
 * steps are skipped.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CameraStages : MonoBehaviour
{
    public GameObject cameraEnter;
    public GameObject cameraExit;
    public GameObject crossfade;
    public Transform pointEnter;
    public Transform pointExit;
    public Transform player;

    [SerializeField]
    private float _timeFadeIn;
    [SerializeField]
    private float _timeFadeOut;

    private bool _changingStage;
    public bool _isChanging;

    private void Start()
    {
        _changingStage = false;
        _isChanging = false;
    }

    private void Update()
    {
        float toMeasure = player.position.x;
        float toToMeasure = pointExit.position.x;
        
       
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (GameObject.FindGameObjectsWithTag("Player").Length >= 1 && collision.CompareTag("Player") && !_isChanging)
        {
            _isChanging = true;
            StartCoroutine("ChangingStageLefttoRight");
        }

    }

    IEnumerator ChangingStageLefttoRight()
    {
        FindObjectOfType<Player>().ChangingStage();
        crossfade.GetComponent<LevelLoader>().LoadScenes();
        // The player is moved only after the fade has run for _timeFadeIn seconds.
        yield return new WaitForSeconds(_timeFadeIn);

        if (cameraExit != null)
        {
            cameraExit.SetActive(true);
            cameraExit.GetComponent<Cinemachine.CinemachineVirtualCamera>().Priority = 100;
        }

        if (pointExit != null)
        {
            player.position = pointExit.position;
        }

        yield return new WaitForSeconds(_timeFadeOut);
        crossfade.GetComponent<LevelLoader>().Dying();
      
        if (cameraEnter != null)
        {
            cameraEnter.GetComponent<Cinemachine.CinemachineVirtualCamera>().Priority = 10;
            cameraEnter.SetActive(false);
        }
        
        FindObjectOfType<Player>().StartingStage();
        _isChanging = false;

    }
    /// <summary>
    /// Mirrors the left-to-right run, heading toward pointEnter and cameraEnter. After the fade-out
    /// it waits _timeFadeIn again before calling StartingStage. It clears _changingStage at the
    /// start and _isChanging at the end.
    /// </summary>
    IEnumerator ChangingStageRighttoLeft()
    {
        _changingStage = false;
        FindObjectOfType<Player>().ChangingStage();
        crossfade.GetComponent<LevelLoader>().LoadScenes();
        yield return new WaitForSeconds(_timeFadeIn);

        if (cameraEnter != null)
        {
            cameraEnter.SetActive(true);
            cameraEnter.GetComponent<Cinemachine.CinemachineVirtualCamera>().Priority = 100;

        }

        if (pointEnter != null)
        {
            player.position = pointEnter.position;
        }

        yield return new WaitForSeconds(_timeFadeOut);
        crossfade.GetComponent<LevelLoader>().Dying();
        if (cameraExit != null)
        {
            cameraExit.GetComponent<Cinemachine.CinemachineVirtualCamera>().Priority = 10;
            cameraExit.SetActive(false);
        }
        yield return new WaitForSeconds(_timeFadeIn);
        FindObjectOfType<Player>().StartingStage();
        _isChanging = false;


    }
}
