/*
 * Implements a four-step code lock: SafeSystem records, for each entered value in turn, whether it
 * matches _key1 to _key4, and Update gives the verdict once all four are in. A match on all four
 * opens the lock by tinting the background, showing the lights, disabling the collider and playing
 * audioOpen. Any mismatch plays audioFail, and Crypting resets everything after half a second.
 * Reading spaces entries at least 0.5 seconds apart.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SafePortalSystem : MonoBehaviour
{
    public GameObject background, lightLeft, lightRight;
    private Collider2D _collider;
    private AudioSource _audioSource;
    
    /// <summary>
    /// A _questionN flag set to false marks step N as the one awaiting a value; exactly one is
    /// false while entering and none after the fourth entry, so input is ignored then. _first to
    /// _fourth hold whether each step matched.
    /// </summary>
    private bool _first, _second, _third, _fourth, _question1, _question2, _question3, _question4, _reading, _decrypting, _opening;
    [SerializeField] int _key1, _key2, _key3, _key4;
    public AudioClip audioOpen, audioFail;

    private void Awake()
    {
        _collider = GetComponent<Collider2D>();
        _audioSource = GetComponent<AudioSource>();
    }
    private void Start()
    {
        _question1 = false;
        _question2 = true;
        _question3 = true;
        _question4 = true;
        _first = false;
        _second = false;
        _third = false;
        _fourth = false;
        _reading = false;
        _decrypting = false;
        _opening = false;
    }
    private void Update()
    {
        // Waits out the 0.5 s read after the fourth entry; _opening latches, so a success runs
        // once and the lock stays open.
        if (_first && _second && _third && _fourth && !_reading && _decrypting && !_opening)
        {
            _opening = true;
            Debug.Log("Abierto");
            background.GetComponent<SpriteRenderer>().color = new Color(0.32f, 0.73f, 0.73f, 0.15f);
            lightLeft.SetActive(true);
            lightRight.SetActive(true);
            _collider.enabled = false;
            SoundMaster(1);
        }

        // Example: keys 3,1,4,2 and entries 3,1,5,2 leave _third false, so this branch fires after
        // the fourth entry.
        if (!_first || !_second || !_third || !_fourth)
        {
            if (_decrypting && !_reading && !_opening)
            {
                _opening = true;
                Debug.Log("Bloqueado");
                SoundMaster(2);
                StartCoroutine("Crypting");
            }
        }
    }

    public void SafeSystem(int key)
    {
        // Steps are checked from fourth back to first; each block sets _reading, so one call fills
        // at most one step. A wrong value does not stop the sequence, so the player learns of a
        // mistake only after the fourth entry.
        if (!_question4 && _question3 && _question2 && _question1 && !_reading)
        {
            _question4 = true;
            _reading = true;
            // Marks that all four values are in, which Update needs before it judges.
            _decrypting = true;
            StartCoroutine("Reading");
            if (_key4 == key)
            {
                _fourth = true;
            }
            else if (_key4 != key)
            {
                _fourth = false;
            }
        }
        if (!_question3 && _question2 && _question1 && !_reading)
        {
            _question3 = true;
            _question4 = false;
            _reading = true;
            StartCoroutine("Reading");
            if (_key3 == key)
            {
                _third = true;
            }
            else if (_key3 != key)
            {
                _third = false;
            }
        }
        if (!_question2 && _question1 && !_reading)
        {
            _question2 = true;
            _question3 = false;
            _reading = true;
            StartCoroutine("Reading");
            if (_key2 == key)
            {
                _second = true;
            }
            else if (_key2 != key)
            {
                _second = false;
            }
        }
        if (!_question1 && !_reading)
        {
            _question1 = true;
            _question2 = false;
            _reading = true;
            StartCoroutine("Reading");
            if (_key1 == key)
            {
                _first = true;
            }
            else if(_key1 != key)
            {
                _first = false;
            }

        }
    }

    public void SoundMaster(int code)
    {
        // Code 1 plays the open sound and 2 the fail sound; any other code plays nothing.
        if (code == 1)
        {
            _audioSource.PlayOneShot(audioOpen);
        }
        if (code == 2)
        {
            _audioSource.PlayOneShot(audioFail);
        }
    }

    IEnumerator Reading()
    {
        yield return new WaitForSeconds(0.5f);
        _reading = false;
    }
    /// <summary>
    /// Restores the exact Start state after the fail sound, so entry starts over from the first
    /// step.
    /// </summary>
    IEnumerator Crypting()
    {
        yield return new WaitForSeconds(0.5f);
        _question1 = false;
        _question2 = true;
        _question3 = true;
        _question4 = true;
        _first = false;
        _second = false;
        _third = false;
        _fourth = false;
        _reading = false;
        _decrypting = false;
        _opening = false;
        Debug.Log("Vuelve a intentar");
    }
}
