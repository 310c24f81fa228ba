/*
 * A trigger swaps scene objects when the player enters. It turns the dark light off, history and
 * barrier on and the checkpoint off, then turns the bright light on half a second later.
 * Unassigned references are skipped. _selector 2 repeats the swap on every entry, other values run
 * it on the first entry only, and _selector 0 also asks PauseGame for the next level. With
 * _dialogue set, every player entry fires the dialogue trigger.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SpwanDeactive : MonoBehaviour
{

    private bool _activeObject;

    [SerializeField]
    private bool _dialogue;

    [SerializeField]
    private int _selector;

    [Header("Object Selector")]
    public GameObject darkLight;
    public GameObject brightLight;
    public GameObject history;
    public GameObject barrier;
    public GameObject checkpoint;
    public GameObject dialogue;

    // Start is called before the first frame update
    void Start()
    {
        _activeObject = false;
    }

    // Update is called once per frame
    void Update()
    {

    }

    private void OnTriggerEnter2D(Collider2D collision)
    {

        if (gameObject.activeSelf)
        {
            // The latch makes every selector except 2 one-shot for the life of this component.
            if (collision.CompareTag("Player") && !_activeObject && _selector != 2)
            {
                _activeObject = true;

                StartCoroutine("ChangeLights");
            }

            if (collision.CompareTag("Player") && _selector == 2)
            {
                StartCoroutine("ChangeLights");
            }

            if (collision.CompareTag("Player") && _dialogue)
            {
                dialogue.GetComponent<DialogueTrigger>().TriggerDialogue();
            }
        }
    }

    private IEnumerator ChangeLights()
    {
        if (darkLight != null)
        {
            darkLight.SetActive(false);
        }

        if (history != null)
        {
            history.SetActive(true);
        }

        if (barrier != null)
        {
            barrier.SetActive(true);
        }

        if (checkpoint != null)
        {
            checkpoint.SetActive(false);
        }

        if (_selector == 0)
        {
            // Requested before the wait, so the bright light turns on after the level change call.
            FindObjectOfType<PauseGame>().NextLevel();
        }

        yield return new WaitForSeconds(0.5f);

        if (brightLight != null)
        {
            brightLight.SetActive(true);
        }

    }
}
