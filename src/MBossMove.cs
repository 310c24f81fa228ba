/*
 * Holds the boss's movement, timing and sound logic that the animator state behaviours call into.
 * Those behaviours start the named coroutines here during their states; each coroutine waits and
 * then sets or clears animator bools. RandomPosition hides the boss, moves it to one of eight
 * points and chooses the next attack flag from count and _enrage. count and magicCount are public,
 * and the state behaviours read them on entry.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MBossMove : MonoBehaviour
{
    public Vector2 point1;
    public Vector2 point2;
    public Vector2 point3;
    public Vector2 point4;
    public Vector2 point5;
    public Vector2 point6;
    public Vector2 point7;
    public Vector2 point8;

    public int count;
    public int magicCount;

    public bool isFlipped;
    public bool _canMagic;
    public bool _isTeleporting;
    public bool _enrage;
    public bool _idle;

    public AudioClip _audioDamage;
    public AudioClip _audioAttack;
    public AudioClip _audioTeleport;
    public AudioClip _audioDying;

    private Player player;
    private AudioSource _audioSource;
    private Vector2 _position;
    private Rigidbody2D _rigidBody;
    private SpriteRenderer _renderer;
    private Animator _animator;
    private float _random;

    private void Awake()
    {
        _rigidBody = GetComponent<Rigidbody2D>();
        _animator = GetComponent<Animator>();
        _audioSource = GetComponent<AudioSource>();
        _renderer = GetComponent<SpriteRenderer>();

        player = FindObjectOfType<Player>();
    }

    private void Start()
    {
        count = 0;
        magicCount = 0;
    }

    private void Update()
    {
        // Wraps count back to 0 after it reaches 6, so the next teleport raises it to 1 and the
        // fire-magic teleports start again.
        if(count == 6)
        {
            count = 0;
        }

        if(magicCount > 4)
        {
            magicCount = 0;
        }
    }

    /// <summary>
    /// Flips the sign of the x scale only when the target crosses to the other side. For example,
    /// with scale 2, unflipped, the boss at x 5 and the target at x 3, isFlipped becomes true and
    /// the scale becomes -2. Equal x changes nothing.
    /// </summary>
    public void LookAtPlayer(Vector2 target)
    {
        var localscale = transform.localScale.x;
        
        if (this.transform.position.x < target.x && isFlipped)
        {
            isFlipped = false;
            localscale *= -1;
        }
        else if (this.transform.position.x > target.x && !isFlipped)
        {
            isFlipped = true;
            localscale *= -1;
        }

        transform.localScale = new Vector3(localscale, transform.localScale.y, transform.localScale.z);
    }

    /// <summary>
    /// Sets Teleport after 1 s and clears _idle, which MBossStart checks so it runs only one of
    /// these at a time.
    /// </summary>
    IEnumerator IdleTime()
    {
        yield return new WaitForSeconds(1f);
        _animator.SetBool("Teleport", true);
        _idle = false;
    }

    public IEnumerator IdleEnrage()
    {
        yield return new WaitForSeconds(1);
        _animator.SetBool("Enrage2", true);
        _enrage = true;
    }

    public IEnumerator FireBall()
    {
        yield return new WaitForSeconds(3);
        _animator.SetBool("FireMagic", false);
        StopCoroutine("FireBall");
    }

    /// <summary>
    /// After 3 s the boss jumps to 0.4 right of and 0.05 above the player's position, then
    /// LightningMagic is cleared.
    /// </summary>
    public IEnumerator Lightning()
    {
        yield return new WaitForSeconds(3);
        _rigidBody.transform.position = new Vector2(player.GetPlayerPosition().x + .4f, player.GetPlayerPosition().y + .05f);
        _animator.SetBool("LightningMagic", false);
        StopCoroutine("Lightning");
    }

    public IEnumerator Attacking()
    {
        yield return new WaitForSeconds(3);
        _animator.SetBool("Attack", false);
        _isTeleporting = false;
        StopCoroutine("Attacking");
    }

    /// <summary>
    /// After 0.5 s, clears FireRising and sets both Attack and LightningMagic.
    /// </summary>
    public IEnumerator FireRising()
    {
        yield return new WaitForSeconds(.5f);
        _animator.SetBool("FireRising", false);
        _animator.SetBool("Attack", true);
        _animator.SetBool("LightningMagic", true);
        StopCoroutine("FireRising");
    }

    IEnumerator RandomPosition()
    {
        SoundDemon(3); //Demon Teleporting sound
        // Alpha fades from 1 to 0 in quarter steps 0.25 s apart, then the renderer stays hidden
        // for 1.456 s before the move.
        var _tmpColor = _renderer.color;
        _renderer.color = Color.white;
        _tmpColor.a = 1f;
        yield return new WaitForSeconds(.25f);
        _tmpColor.a = .75f;
        _renderer.color = _tmpColor;
        yield return new WaitForSeconds(.25f);
        _tmpColor.a = .5f;
        _renderer.color = _tmpColor;
        yield return new WaitForSeconds(.25f);
        _tmpColor.a = .25f;
        _renderer.color = _tmpColor;
        yield return new WaitForSeconds(.25f);
        _tmpColor.a = 0f;
        _renderer.color = _tmpColor;

        gameObject.GetComponent<SpriteRenderer>().enabled = false;

        yield return new WaitForSeconds(1.456f);

        // The int overload returns 1 to 99. The ranges below map rolls 1-12, 13-25, 26-37, 38-50,
        // 51-62, 63-75, 76-87 and 88-99 to point1 through point8; a roll of 40 lands on point4.
        _random = Random.Range(1, 100);

        if(_random <= 12.5f)
        {
            _rigidBody.transform.position = point1;
        }

        if(_random > 12.5f &&  _random <= 25)
        {
            _rigidBody.transform.position = point2;
        }

        if(_random > 25f &&  _random <= 37.5f)
        {
            _rigidBody.transform.position = point3;
        }

        if(_random > 37.5f &&  _random <= 50f)
        {
            _rigidBody.transform.position = point4;
        }

        if(_random > 50f &&  _random <= 62.5f)
        {
            _rigidBody.transform.position = point5;
        }

        if(_random > 62.5f &&  _random <= 75f)
        {
            _rigidBody.transform.position = point6;
        }

        if(_random > 75f &&  _random <= 87.5f)
        {
            _rigidBody.transform.position = point7;
        }

        if(_random > 87.5f &&  _random <= 100f)
        {
            _rigidBody.transform.position = point8;
        }

        // Back to full alpha before the renderer is shown again.
        _tmpColor.a = 1f;
        _renderer.color = _tmpColor;
        gameObject.GetComponent<SpriteRenderer>().enabled = true;

        //animation
        if(!_enrage)
        {
            // Outside enrage, count picks the move: teleports 1 to 3 set FireMagic, and teleports
            // 4 to 6 place the boss beside the player and set Attack.
            count ++;

            if(count <= 3)
            {
                _animator.SetBool("FireMagic", true);
            }

            if(count > 3 && count <= 6)
            {
                _rigidBody.transform.position = new Vector2(GameObject.FindGameObjectWithTag("Player").transform.position.x + .4f, GameObject.FindGameObjectWithTag("Player").transform.position.y + .05f);
                _animator.SetBool("Attack", true);
            }
        }

        // In enrage, FireRising is set on each teleport, and the boss lands beside the player only
        // while _isTeleporting is set.
        if(_enrage)
        {
            _animator.SetBool("FireRising", true);
            if(_isTeleporting)
            {
                _rigidBody.transform.position = new Vector2(GameObject.FindGameObjectWithTag("Player").transform.position.x + .4f, GameObject.FindGameObjectWithTag("Player").transform.position.y + .05f);
            }
        }

        _animator.SetBool("Teleport", false);
        StopCoroutine("RandomPosition");
    }

    /// <summary>
    /// Plays the clip for codes 1 to 4 on the one AudioSource, restarting it with that clip; other
    /// codes do nothing. MBossHealth reaches it through SendMessageUpwards.
    /// </summary>
    public void SoundDemon(int code)
    {
        if(code == 1) //Taking damage
        {
            _audioSource.clip = _audioDamage;
            _audioSource.Play();
        }
        if(code == 2) //Attacking
        {
            _audioSource.clip = _audioAttack;
            _audioSource.Play();
        }
        if(code == 3) //Teleport
        {
            _audioSource.clip = _audioTeleport;
            _audioSource.Play();
        }
        if(code == 4) //Dying
        {
            _audioSource.clip = _audioDying;
            _audioSource.Play();
        }
    }

    public bool GetPlayerDying()
    {
        return player.GetIsDying();
    }
}
