using UnityEngine;

/// <summary>
/// Starts the Spanish or English version of a dialogue depending on the language chosen in the
/// menu.
/// </summary>
public class DialogueTrigger : MonoBehaviour
{
    public Dialogue dialogueSpanish;
    public Dialogue dialogueEnglish;

    private int _language;

    private void Update()
    {
        // Read every frame so a language change in the menu takes effect on the next trigger.
        _language = FindObjectOfType<MenuScript>().language;
    }

    public void TriggerDialogue() //metodo que pausa el juego e inicia el dialogo seleccionado
    {
        // The dialogue menu is opened even when the language is neither 0 nor 1, in which case no
        // conversation starts.
        FindObjectOfType<MenuScript>().DialogueMenu();
        if (_language == 1)
        {
            FindObjectOfType<DialogueManager>().StartConversation(dialogueSpanish);
        }
        if (_language == 0)
        {
            FindObjectOfType<DialogueManager>().StartConversation(dialogueEnglish);
        }
    } //segun el tipo de lenguaje se inicia en el idioma elegido
}
