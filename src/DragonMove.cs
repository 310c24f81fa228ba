/*
 * Controls a dragon enemy that turns to face the player each frame until Dying arrives.
 * PlayerDetect, sent by DragonPlayerDetector while the player stays in its trigger, starts
 * BeginAttack: a charge wait, then the Attack animation for _timeAttacking, after which another
 * attack may begin. PlayerOutSight cancels the pending attack and keeps _isAttacking set for
 * _coldDown so an attack can't restart at once. SoundDemon picks a clip by numeric code for
 * messages such as those DragonHealth sends.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DragonMove : MonoBehaviour
{
    private bool _isFlipped;
    private bool _playerDetect;
    private bool _isAttacking;
    private bool _isDeath;
    private bool _isStun;

    [SerializeField] private bool _canStun;
    [SerializeField] private float _coldDown;
    [SerializeField] private float _timeCharging;
    [SerializeField] private float _timeAttacking;
    [SerializeField] private float _timeStunnig;
    private SpriteRenderer _renderer;
    private Animator _animator;
    private AudioSource _audioSource;

    public AudioClip audioStart;
    public AudioClip audioDeath;
    public AudioClip audioDamage;
    public AudioClip audioAttack;

    private Player player;

    private void Awake()
    {
        _audioSource = GetComponent<AudioSource>();
        _animator = GetComponent<Animator>();
        _renderer = GetComponent<SpriteRenderer>();
        player = FindObjectOfType<Player>();
    }

    private void Start()
    {
        _isAttacking = false;
        _isDeath = false;
    }

    // Update is called once per frame
    void Update()
    {
        if(_isDeath == false)
        {
            LookAtPlayer(player.GetPlayerPosition());
        }
        
        // _isAttacking stays true through each cycle, so the repeated PlayerDetect messages don't
        // stack coroutines.
        if(_playerDetect && !_isAttacking)
        {
             _isAttacking = true;
            StartCoroutine("BeginAttack");
        }
    }

    public void Dying()
    {
        _isDeath = true;
    }

    /// <summary>
    /// Flips only when the player crosses to the other side: at x=2 with the player at 5 while
    /// flipped, scale becomes 1; otherwise the current x scale is written back unchanged.
    /// </summary>
    public void LookAtPlayer(Vector2 target)
    {
        float localScaleX = transform.localScale.x;

        //Calculate flip to where the player is front of or behind the enemy
        if (transform.position.x < target.x && _isFlipped)
        {
            _isFlipped = false;
            localScaleX = 1f;
        }
        else if (transform.position.x > target.x && !_isFlipped)
        {
            _isFlipped = true;
            localScaleX = -1f;
        }
        transform.localScale = new Vector3(localScaleX, transform.localScale.y, transform.localScale.z);
    }


    /// <summary>
    /// Codes 1 to 4 map to the start, damage, attack and death clips; any other code plays nothing.
    /// </summary>
    public void SoundDemon(int code)
    {
        if (code == 1)
        {
            _audioSource.clip = audioStart;
            _audioSource.Play();
        }

        if (code == 2)
        {
            _audioSource.clip = audioDamage;
            _audioSource.Play();
        }

        if (code == 3)
        {
            _audioSource.clip = audioAttack;
            _audioSource.Play();
        }

        if (code == 4)
        {
            _audioSource.clip = audioDeath;
            _audioSource.Play();
        }
    }

    public void PlayerDetect()
    {
        _playerDetect = true;
    }

    /// <summary>
    /// Stopping BeginAttack partway can leave _isAttacking true, so StopAttacking lowers Attack and
    /// clears the flag after _coldDown.
    /// </summary>
    public void PlayerOutSight()
    {
        _playerDetect = false;
        StopCoroutine("BeginAttack");
        StartCoroutine("StopAttacking");
    }

    IEnumerator BeginAttack()
    {
        yield return new WaitForSeconds(_timeCharging);
        _animator.SetBool("Attack", true);
        yield return new WaitForSeconds(_timeAttacking);
        _animator.SetBool("Attack", false);
        _isAttacking = false;
    }

    IEnumerator StopAttacking()
    {
        _animator.SetBool("Attack", false);
        yield return new WaitForSeconds(_coldDown);
        _isAttacking = false;
    }

    /// <summary>
    /// Sets the Stun animation flag, flashes cyan twice when _canStun, holds for _timeStunnig, then
    /// clears Stun and waits 0.1 s more before _isStun clears.
    /// </summary>
    IEnumerator Stunning()
    {
        _isStun = true;
        _animator.SetBool("Stun", true);
        SoundDemon(5);

        if(_canStun)
        {
            _renderer.color = Color.cyan;
            yield return new WaitForSeconds(0.1f);
            _renderer.color = Color.white;
            yield return new WaitForSeconds(0.1f);
            _renderer.color = Color.cyan;
            yield return new WaitForSeconds(0.1f);
            _renderer.color = Color.white;
        }

        yield return new WaitForSeconds(_timeStunnig);

        _animator.SetBool("Stun", false);
        yield return new WaitForSeconds(0.1f);

        _isStun = false;
    }

    public bool GetPlayerDying()
    {
        return player.GetIsDying();
    }
}
