using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Tutorial or power-up panel, shown while the player exists and hidden once it disappears.
/// </summary>
public class HistoryScript : MonoBehaviour
{
    public GameObject history;
    public GameObject gamePad;
    public GameObject keyBoard;
    public GameObject timeController;

    private int _selector;
    [SerializeField] private int _history;
    [SerializeField] private int _powerUp;

    private void Start()
    {

    }
    private void Update()
    {
        // Without a player the panel turns itself off and cancels its timed shutdown.
        if (GameObject.FindGameObjectsWithTag("Player").Length < 1)
        {
            gameObject.SetActive(false);
            StopCoroutine("TurnOff");//si no encuentra al jugador en alguno de los assets se desactiva
        }
        else if (GameObject.FindGameObjectsWithTag("Player").Length > 1) //si lo encuentra ejecuta las siguientes logicas
        {
            if (_history == 0)
            {
                // Runs every frame, so a new seven-second timer starts each frame while the panel
                // stays on.
                StartCoroutine("TurnOff"); //logica del hisotry
            }
            // _powerUp 1 to 4 picks which power-up menu opens; the tinted background is then
            // hidden after a quarter second.
            if (_history == 1 && timeController != null && _powerUp == 1)
            {
                FindObjectOfType<MenuScript>().PowerUpMenu1();//logica de los powers up de la arena
                StartCoroutine("TimeControlling");
            }
            else if (_history == 1 && timeController != null && _powerUp == 2)
            {
                FindObjectOfType<MenuScript>().PowerUpMenu2();
                StartCoroutine("TimeControlling");
            }
            else if (_history == 1 && timeController != null && _powerUp == 3)
            {
                FindObjectOfType<MenuScript>().PowerUpMenu3();
                StartCoroutine("TimeControlling");
            }
            else if (_history == 1 && timeController != null && _powerUp == 4)
            {
                FindObjectOfType<MenuScript>().PowerUpMenu4();
                StartCoroutine("TimeControlling");
            }
            // Remembered so the gamepad or keyboard hint matches the control type the player uses.
            _selector = FindObjectOfType<Player>().padSelector;//extraemos el valor del padSelector parao activar uno de las dos opciones del tipo de control
        }
        if (history != null)
        {
            history.SetActive(true);
        }//actiava el letrero en la parte superior del history

        // Only 0 and 1 switch the hints; other values leave both as they are.
        if(gamePad != null && keyBoard != null) //si el selector de control es 0, el gamePad se activa y el keyboard se apaga, con el valor de 1 es al reves
        {
            if(_selector == 0)
            {
                gamePad.SetActive(true);
                keyBoard.SetActive(false);
            }
            if(_selector == 1)
            {
                gamePad.SetActive(false);
                keyBoard.SetActive(true);
            }
        }
    }
    IEnumerator TurnOff()
    {
        // Turning the object off also stops its coroutines, so this is the panel's only way to
        // close itself.
        yield return new WaitForSeconds(7);
        gameObject.SetActive(false); //solo sirve en el history no se llama a ningun scrita mas para desactivarlo solamente se hace con este assets
    }
    IEnumerator TimeControlling()
    {
        yield return new WaitForSeconds(0.25f);
        timeController.SetActive(false); //luego de un tiempo se desactiva el fongo de image tintado
    }
}
