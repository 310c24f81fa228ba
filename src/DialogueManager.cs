using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;

/// <summary>
/// Drives one dialogue box: queues the sentences of a Dialogue and types each one letter by letter,
/// with the delay per letter set from the menu.
/// </summary>
public class DialogueManager : MonoBehaviour
{
    public TextMeshProUGUI nameText;
    public TextMeshProUGUI dialogueText;
    public Animator _animator;
    private Player player;
    private PlayerHealth health;
    private AudioSource _audioSource;
    private Queue<string> sentences;
    private float _timeReference;
    [SerializeField] private float _timeLettering;
    /// <summary>
    /// Static so the chosen text speed outlives this component when the scene reloads; until
    /// TextSpeed runs it is 0 and the inspector delay is kept.
    /// </summary>
    private static float _saveSelection;

    private void Awake()
    {
        _audioSource = GetComponent<AudioSource>();
        player = FindObjectOfType<Player>();
        health = FindObjectOfType<PlayerHealth>();
    }
    private void Start()
    {
        sentences = new Queue<string>();
        // Runs in Start, after Awake, so the speed picked before a scene reload replaces the
        // inspector value.
        if (_saveSelection > 0)
        {
            _timeLettering = _saveSelection;
        }
        _timeReference = _timeLettering;
    }
    private void Update()
    {
        
    }

    public void StartConversation(Dialogue dialogue) //metodo que inicia el dialogo y le da valor al nombre del npc
    {
        if (_animator != null)
        {
            _animator.SetBool("IsOpen", true);
        }
        nameText.text = dialogue.name;//nombre del npc
        // Clearing first means a new conversation drops any sentences still left from the one
        // before.
        sentences.Clear();
        foreach(string sentence in dialogue.sentences)
        {
            sentences.Enqueue(sentence); 
        }
        DisplayNextSentence();
    }

    public void DisplayNextSentence()  //metodo para ir iterando las frases
    {
        if(sentences.Count == 0) //si no hay frases restantes
        {
            EndConversation(); 
            return;
        }
        string sentence = sentences.Dequeue();
        // Stops the typing of the previous sentence, otherwise two coroutines would append letters
        // to the same text at once.
        StopAllCoroutines();
        StartCoroutine(TypeSentence(sentence));
    }

    public void EndConversation()   //metodo que termina la conversacion, habilita el minimapa y el pausado del juego, resume el juego y detiene las corrutinas
    {
        if(_animator != null)
        {
            _animator.SetBool("IsOpen", false);
        }
        player.SetCanMiniMap(true);
        health.SetCanPause(true);
        // Ending a conversation always resumes the game and re-enables minimap and pause, so each
        // start must have paused the game.
        FindObjectOfType<MenuScript>().ResumeGame();
        StopAllCoroutines();
    }

    /// <summary>
    /// Only 1, 2 and 3 change the speed (0.01, 0.02 or 0.03 seconds per letter); any other value
    /// keeps the current speed but still stores it.
    /// </summary>
    public void TextSpeed(int selection)  //metodo que ingresa valor a la variable _timeLettering segun la velocidad de texto seleccionada, va situado en la opcion del menu
    {
        if(selection == 1)
        {
            _timeLettering = 0.01f;
        }
        if(selection == 2)
        {
            _timeLettering = 0.02f;
        }
        if(selection == 3)
        {
            _timeLettering = 0.03f;
        }
        _saveSelection = _timeLettering;
    }
    IEnumerator TypeSentence (string sentence)   //corrutina donde hace el efecto de escribir, pasando letra por letra
    {
        dialogueText.text = "";
        foreach (char letter in sentence.ToCharArray())
        {
            dialogueText.text += letter;
            // Plays the sound once per letter, restarting the clip each time.
            _audioSource.Play();
            yield return new WaitForSeconds(_timeLettering);
        }
    }
}
