/*
 * Plays player sounds chosen by integer codes received through "SoundDamage" messages. Most codes
 * swap the clip on one shared AudioSource and play it, so a new code cuts off the previous clip.
 * Code 10 loops until another code clears looping. Codes 5, 6 and 13 start coroutines that toggle
 * or spawn objects instead. Codes outside 1 to 16 are ignored.
 */
using System.Collections;
using UnityEngine;

public class SoundPlayer : MonoBehaviour
{
    AudioSource _audio;
    //Effects
    [SerializeField] AudioClip audioAttack, audioAttackStrong, audioShield, audioLanding, audioJump, audioHeartAttack, audioWalk;
    [SerializeField] AudioClip audioSoul, audioCure, audioThrowFlame, audioPickUpItem, audioTackle, audioDying;
    //GameObjects
    [SerializeField] GameObject hurtSound, deathSound;
    [SerializeField] GameObject soulCapturing;
    private void Awake()
    {
        _audio = GetComponent<AudioSource>();
    }
    public void SoundDamage(int code)
    {
        switch (code)
        {
            case 1:
                // Setting loop after Play still applies to the clip now playing. This reset to
                // false ends a loop left by code 10.
                _audio.clip = audioJump;
                _audio.Play();
                _audio.loop = false;
                break;
            case 2:

                _audio.clip = audioAttack;
                _audio.Play();
                _audio.loop = false;
                break;
            case 3:
                _audio.clip = audioAttackStrong;
                _audio.Play();
                _audio.loop = false;
                break;
            case 4:
                _audio.clip = audioShield;
                _audio.Play();
                _audio.loop = false;
                break;
            case 5:
                // Turns on hurtSound for 0.317 s. This is independent of the shared AudioSource.
                StartCoroutine("DeactiveSound", hurtSound);
                break;
            case 6:
                StartCoroutine("SoulEffectCapturing");
                break;
            case 7:
                _audio.clip = audioLanding;
                _audio.Play();
                _audio.loop = false;
                break;
            case 8:
                _audio.clip = audioThrowFlame;
                _audio.Play();
                _audio.loop = false;
                break;
            case 9:
                _audio.clip = audioCure;
                _audio.Play();
                _audio.loop = false;
                break;
            case 10:
                _audio.clip = audioHeartAttack;
                _audio.Play();
                // The heartbeat clip keeps repeating until another code sets loop to false.
                _audio.loop = true;
                break;
            case 11:
                _audio.clip = audioWalk;
                _audio.Play();
                _audio.loop = false;
                break;
            case 12:
                _audio.clip = audioSoul;
                _audio.Play();
                _audio.loop = false;
                break;
            case 13:
                // Turns on deathSound for 5.545 s, the same span as PlayerHealth's death sequence
                // before respawn.
                StartCoroutine("DyingSound");
                break;
            case 14:
                _audio.clip = audioTackle;
                _audio.Play();
                _audio.loop = false;
                break;
            case 15:
                _audio.clip = audioPickUpItem;
                _audio.Play();
                _audio.loop = false;
                break;
            case 16:
                _audio.clip = audioDying;
                _audio.Play();
                _audio.loop = false;
                break;
            default:
                break;
        }
    }
    IEnumerator DyingSound()
    {
        deathSound.SetActive(true);
        yield return new WaitForSeconds(5.545f);
        deathSound.SetActive(false);
    }
    IEnumerator SoulEffectCapturing()
    {
        // The capture effect is parented to the player, so it follows them.
        Instantiate(soulCapturing, this.gameObject.transform.position, Quaternion.identity, transform);
        yield return new WaitForSeconds(2.500f);
    }
    /// <summary>
    /// The object shows while the coroutine waits 0.317 s of scaled time, then hides.
    /// </summary>
    IEnumerator DeactiveSound(GameObject off)
    {
        off.SetActive(true);
        yield return new WaitForSeconds(0.317f);
        off.SetActive(false);
    }
}
