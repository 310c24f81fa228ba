using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Turns to face the player every frame while alive and repeats a charge then attack cycle while
/// the player is detected.
/// </summary>
public class DarkGoblinMove : MonoBehaviour
{
    #region Variables




    private bool _isFlipped = false;
    private bool _playerDetect;
    private bool _isAttacking;
    private bool _isDeath;
    private bool _isStun;




    // Times to attack and cooldown
    [SerializeField] private bool _canStun;
    [SerializeField] private float _coldDown;
    [SerializeField] private float _timeCharging;
    [SerializeField] private float _timeAttacking;
    [SerializeField] private float _timeStunnig;
    private SpriteRenderer _renderer;



    // Goblin components
    private Animator _animator;
    private AudioSource _audioSource;
    public AudioClip audioStart;
    public AudioClip audioDeath;
    public AudioClip audioDamage;
    public AudioClip audioAttack;

    // Scripts components
    private Player player;



    #endregion




    #region Methods


    private void Awake()
    {
        // Gets the components from the scripts and obtein them from the scene
        _audioSource = GetComponent<AudioSource>();
        _animator = GetComponent<Animator>();
        _renderer = GetComponent<SpriteRenderer>();
        player = FindObjectOfType<Player>();
    }


    private void Start()
    {
        // Starts without attacking or dead
        _isAttacking = false;
        _isDeath = false;
    }


    private void Update()
    {
        // If the goblin is alive then look at the player
        if (!_isDeath)
        {
            LookAtPlayer(player.GetPlayerPosition());
        }

        // If the goblin is alive and the player has been detected then activate the conditions to change the animation and start attack
        if (_playerDetect && !_isAttacking && !_isDeath)
        {
            // Set before the coroutine starts so the next frame does not start a second attack
            // cycle.
            _isAttacking = true;
            StartCoroutine("BeginAttack");
        }
    }


    public void Dying()
    {
        // All moves stop if the golbin has died
        _isDeath = true;
    }


    public void LookAtPlayer(Vector2 target)
    {
        // Gets its own scale
        float localScaleX = transform.localScale.x;


        // Condition to flip and face the player, also flip its sprite
        if (transform.position.x < target.x && _isFlipped)
        {
            _isFlipped = false;
            // Sets an absolute scale of plus or minus one, so any other X scale set in the editor
            // is lost on the first turn.
            localScaleX = -1f;
        }
        else if (transform.position.x > target.x && !_isFlipped)
        {
            _isFlipped = true;
            localScaleX = 1f;
        }


        // Sets the new rotation
        transform.localScale = new Vector3(localScaleX, transform.localScale.y, transform.localScale.z);
    }


    // Method to know which sound need to be played when activating an animation in the goblin
    public void SoundDemon(int code)
    {
        // Clip indexes: 1 start, 2 damage, 3 attack, 4 death. Any other value, such as 5, plays
        // nothing.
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


    // Method called from other script to know if the player is detected and start attack
    public void PlayerDetect()
    {
        _playerDetect = true;
    }


    // Method called from other script to know if the player get out of sight 
    public void PlayerOutSight()
    {
        _playerDetect = false;
        // Stops the pending charge so the attack bool is not set after the player has left.
        StopCoroutine("BeginAttack");
        // _isAttacking stays true through the cooldown, which blocks a new attack until _coldDown
        // has passed.
        StartCoroutine("StopAttacking");
    }


    // Method that return if the player is dying to kill all enemies
    public bool GetPlayerDying()
    {
        return player.GetIsDying();
    }


    // Coroutine to manage the attack
    private IEnumerator BeginAttack()
    {

        // Waits the charge time, then attack and cancel conditions
        yield return new WaitForSeconds(_timeCharging);
        _animator.SetBool("Attack", true);
        yield return new WaitForSeconds(_timeAttacking);
        _animator.SetBool("Attack", false);
        // Clearing this lets Update start the next cycle at once while the player is still
        // detected.
        _isAttacking = false;
    }


    // Coroutine to stop the attack if the player get out of sight
    private IEnumerator StopAttacking()
    {
        _animator.SetBool("Attack", false);
        yield return new WaitForSeconds(_coldDown);
        _isAttacking = false;
    }


    // Coroutine to have a stun state activated after the player executes a stun
    private IEnumerator Stunning()
    {

        // Activates the conditions to move it away for a bit and activate the animation with the stun sound plus the visual
        _isStun = true;
        _animator.SetBool("Stun", true);
        // Index 5 has no clip in SoundDemon, so no stun sound plays here.
        SoundDemon(5);


        // Plays a stun animation visual
        if (_canStun)
        {
            _renderer.color = Color.cyan;
            yield return new WaitForSeconds(0.1f);
            _renderer.color = Color.white;
            yield return new WaitForSeconds(0.1f);
            _renderer.color = Color.cyan;
            yield return new WaitForSeconds(0.1f);
            _renderer.color = Color.white;
        }


        // Finishes the process and deactivate all conditions
        yield return new WaitForSeconds(_timeStunnig);
        _animator.SetBool("Stun", false);
        yield return new WaitForSeconds(0.1f);
        _isStun = false;
    }
    #endregion
}
