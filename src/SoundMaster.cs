/*
 * Plays one of six clips through this object's AudioSource, chosen by an integer code; any other
 * code falls to the default branch and is ignored.
 */
using UnityEngine;

public class SoundMaster : MonoBehaviour
{
    public AudioClip audioStart;
    public AudioClip audioDamage;
    public AudioClip audioAttack;
    public AudioClip audioDeath;
    public AudioClip audioStun;
    public AudioClip audioMagic;

    private AudioSource _audioSource;
    void Awake()
    {
        _audioSource = GetComponent<AudioSource>();
    }
    /// <summary>
    /// Code 6 plays audioMagic here, where ShieldKnightMove's method of the same name plays its
    /// defend clip. Setting the clip before Play replaces any sound in progress.
    /// </summary>
    public void SoundDemon(int code)
    {
        switch (code)
        {
            default:
                break;
            case 1:
                _audioSource.clip = audioStart;
                _audioSource.Play();
                break;
            case 2:
                _audioSource.clip = audioDamage;
                _audioSource.Play();
                break;
            case 3:
                _audioSource.clip = audioAttack;
                _audioSource.Play();
                break;
            case 4:
                _audioSource.clip = audioDeath;
                _audioSource.Play();
                break;
            case 5:
                _audioSource.clip = audioStun;
                _audioSource.Play();
                break;
            case 6:
                _audioSource.clip = audioMagic;
                _audioSource.Play();
                break;
        }
    }
   
}
