/*
 * Movement and sound for the bird enemy. Update drives the velocity every frame, flying level
 * along direction at _speed, or dropping slowly once Falling has run. Becoming visible starts
 * Crawling, which after half a second marks the first sighting and enables the repeating wing
 * sound. Leaving view starts Shouting, which destroys a bird that has already been seen after
 * _shoutingTime. Falling, sent by BirdHealth on death, marks the bird dead so only the dying clip
 * can still play.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BirdMove : MonoBehaviour
{
    private Animator _animator;
    private Rigidbody2D _rigidbody;
    private AudioSource _audioSource;

    #region AudioEffect

    public AudioClip _audioDying;
    public AudioClip _audioCrawling;
    public AudioClip _audioFlying;


    #endregion

    private bool _isFalling;
    /// <summary>
    /// True means the wing sound is held back; Crawling clears it and Falling sets it again.
    /// </summary>
    private bool _crawl;
    private bool _isDeath;

    /// <summary>
    /// Set once the bird has stayed visible for half a second; it mutes later crawl sounds and lets
    /// Shouting destroy the bird.
    /// </summary>
    private bool _firstCrawl;
    private bool _isFar;
    private bool _isDying;

    public Vector2 direction;

    [SerializeField] private float _shoutingTime;
    [SerializeField] private float _speed;
    [SerializeField] private float _wingTime;
    [SerializeField] private float _wingRepeat;

    [SerializeField] private float _destroyTime;

    private Player player;

    private void Awake()
    {
        _animator = GetComponent<Animator>();
        _rigidbody = GetComponent<Rigidbody2D>();
        _audioSource = GetComponent<AudioSource>();
        player = FindObjectOfType<Player>();
    }

    // Start is called before the first frame update
    void Start()
    {
        _isFalling = false;
        _crawl = true;
        _isDeath = false;

        // FlyingEffect first runs after _wingTime seconds, then every _wingRepeat seconds, but
        // plays only while the bird is crawling-free and alive.
        InvokeRepeating("FlyingEffect", _wingTime, _wingRepeat);
    }

    // Update is called once per frame
    void Update()
    {
        if (!_isFalling)
        {
            // Velocity is assigned every frame, overriding gravity. Example: direction (-1,0) with
            // _speed 3 gives (-3,0).
            _rigidbody.velocity = new Vector2(direction.x * _speed, 0);

        }
        else if (_isFalling)
        {
            // After death the bird sinks at a fixed 1 unit per second.
            _rigidbody.velocity = new Vector2(0, -1);
        }

        if ((GameObject.FindGameObjectsWithTag("Player")).Length < 1)
        {
            Destroy(this.gameObject);
        }

    }
    
    /// <summary>
    /// Codes are 1 crawl, 2 wings and 3 dying. Only the dying clip plays after Falling, and the
    /// crawl clip plays only before the first sighting.
    /// </summary>
    public void SoundDemon(int code)
    {
        if (code == 1 && _isDeath == false && _firstCrawl == false)
        {
            _audioSource.clip = _audioCrawling;
            _audioSource.Play();
        }

        if (code == 2 && _isDeath == false)
        {
            _audioSource.clip = _audioFlying;
            _audioSource.Play();
        }

        if (code == 3)
        {
            _audioSource.clip = _audioDying;
            _audioSource.Play();
        }
    }

    private void FlyingEffect()
    {
        if (_crawl == false && _isDeath == false )
        {
            SoundDemon(2);
        }
    }

    public IEnumerator Falling()
    {
        // Setting _crawl and _isDeath stops FlyingEffect and every sound but the dying one.
        _isFalling = true;
        _crawl = true;
        _isDeath = true;

        StopCoroutine("Falling");
        StopCoroutine("Crawling");
        StopCoroutine("Shouting");

        yield return new WaitForSeconds(1f);

    }

    /// <summary>
    /// Leaving view within half a second stops this coroutine, so the first sighting is not marked.
    /// </summary>
    IEnumerator Crawling()
    {
        yield return new WaitForSeconds(0.5f);
        _firstCrawl = true;
        _crawl = false;

    }

    /// <summary>
    /// A bird that has never been seen is not destroyed here, however long it stays off screen.
    /// </summary>
    IEnumerator Shouting()
    {
        yield return new WaitForSeconds(_shoutingTime);

        if (_firstCrawl)
        {
            _audioSource.Stop();
            Destroy(this.gameObject);
        }

    }

    private void OnBecameVisible()
    {
        // With ||, a living bird always restarts crawling, and a dead one also does while more
        // than one Player-tagged object exists.
        if(_isDeath == false || (GameObject.FindGameObjectsWithTag("Player")).Length > 1)
        {
            SoundDemon(1);
            StopCoroutine("Shouting");
            StartCoroutine("Crawling");
        }
    }

    private void OnBecameInvisible()
    {
        if (_isDeath == false && (GameObject.FindGameObjectsWithTag("Player")).Length > 1)
        {
            StartCoroutine("Shouting");
            StopCoroutine("Crawling");
        }
    }

    /// <summary>
    /// Lets BirdHealth check the player's dying state through this component.
    /// </summary>
    public bool GetPlayerDying()
    {
        return player.GetIsDying();
    }

}
