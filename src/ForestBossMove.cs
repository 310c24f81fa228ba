using System.Collections; //<--- This is the code that allows me to use enumerators.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Drives the boss fight as a loop: four creation rounds, then four teleports, then both counters
/// reset and the cycle starts again until FinishBattle sets _isFinish.
/// </summary>
public class ForestBossMove : MonoBehaviour
{
    //These will be for my Instantiate methods so that the enemies will come out in a certain amount. Ex: I have 3 snakes that will be instantiated at the same time
    private GameObject enemy1;
    private GameObject enemy2;
    private GameObject enemy3;
    private GameObject enemy4;
    private GameObject enemy5;
    private GameObject enemy6;
    private GameObject enemy7;

    private Animator _animator;
    private SpriteRenderer _spriterenderer;
    private Rigidbody2D _rigidbody;
    private AudioSource _audioSource;

    //These will be the inputs in Inspector
    public GameObject teleportEffect;
    public GameObject hurtBox;
    public GameObject hitBox;
    public GameObject snake;
    public GameObject spider;
    public GameObject shadow;
    public GameObject lightning;
    public GameObject barrier;
    public GameObject history1;
    public GameObject history2;
    public GameObject history3;
    public GameObject fallingSpirit;
    public GameObject spawnBoss;
    public GameObject spawnFire;
    public GameObject pauseGame;
    public AudioClip _audioTeleport;
    public AudioClip _audioDying;
    public AudioClip _audioDamage;
    public AudioClip _audioAttack;

    public Vector2 point1;
    public Vector2 point2;
    public Vector2 point3;
    public Vector2 point4;
    private Player player;

    //Timing
    public float waitingTime;
    private int _countCreating;
    private int _countTeleport;
    private int _randomPoint;

    private bool _isCreating;
    private bool _isTeleporting;
    private bool _isFinish;
    private bool _isFlipped;

    //Use it to createEnemies and teleport
    private bool _canCreate;
    private bool _canTeleport;
    private bool _history; //Just to check if History2 is triggered

    private void Awake()
    {
        _animator = GetComponent<Animator>();
        _audioSource = GetComponent<AudioSource>();
        _rigidbody = GetComponent<Rigidbody2D>();
        _spriterenderer = GetComponent<SpriteRenderer>();
        player = FindObjectOfType<Player>();
    }
    private void Start()
    {
        //Just a simple condition to start the creation or the teleport               
        _countCreating = 0;
        _countTeleport = 0;       
        _isFinish = false;
        history1.GetComponent<DialogueTrigger>().TriggerDialogue();
        barrier.SetActive(true); //Turn on the barrier
    }

    private void Update()
    {
        // these lines make the boss face the player according to their position in x axis
        float currentLocalScaleX = transform.localScale.x;
        if (transform.position.x < player.GetPlayerPosition().x && _isFlipped == true)
        {
            _isFlipped = false;
            currentLocalScaleX *= -1;
        }
        else if (transform.position.x > player.GetPlayerPosition().x && _isFlipped == false)
        {
            _isFlipped = true;
            currentLocalScaleX *= -1;
        }

        transform.localScale = new Vector3(currentLocalScaleX, transform.localScale.y, transform.localScale.z);

        // _countCreating is increased inside BeforCreating, so the values 1 to 4 each pick a
        // different wave in CreatingEnemies. Creation stops once the count passes 3, which is
        // after the fourth wave.
        if (_countCreating <= 3 && !_isFinish) //when _countCreating is equal or less than 3, boss will CREATE enemies 
        {
            _canCreate = true;
            _canTeleport = false;
        }
        else if (_countCreating > 3 && !_isFinish)
        {
            _canCreate = false;
        }

        // Teleporting only starts after all four waves, and the creation branch above turns it off
        // again while the creation count is 3 or less.
        if (_countTeleport <= 3 && _countCreating > 3 && !_isFinish) //when _countTeleport is equal or less than 3 and _countCreating is greater than 3, boss will TELEPORT to a random point
        {            
            _canTeleport = true;
            _canCreate = false;
        }

        // After four waves and four teleports both counters go back to 0, so the next Update
        // starts a new creation cycle.
        if (_countTeleport > 3 && _countCreating > 3 && !_isFinish) //If _countTeleport and _countCreating back to 0, this method will return _canTeleport to false
        {
            _canTeleport = false;
            _countCreating = 0;
            _countTeleport = 0;
        }

        // _isCreating stays set until CreatingEnemies finishes, so only one creation coroutine
        // runs at a time.
        if (!_isCreating && _canCreate && !_isFinish)
        {
            _isCreating = true;
            // Coroutines started by string must match the method names exactly, including the
            // spelling BeforCreating, or nothing runs.
            StartCoroutine("BeforCreating");
        }

        if (_canTeleport && !_isTeleporting && !_isFinish)
        {
            _isTeleporting = true;
            StartCoroutine("BeforeTeleport");
        }
    }

    IEnumerator BeforCreating()
    {
        yield return new WaitForSeconds(waitingTime / 5);
        // The count is increased before the wave is chosen, so the first wave runs with a count of
        // 1, not 0.
        _countCreating++; 
        //animation
        _animator.SetBool("Creating", true);
        StartCoroutine("CreatingEnemies");
    }
    IEnumerator CreatingEnemies()
    {
        if (_countCreating == 1)
        {
            // The snake wave is skipped entirely while three or more objects tagged Spider are
            // alive, but the round is still counted.
            if (GameObject.FindGameObjectsWithTag("Spider").Length < 3) //3 is the max of spider it could be alive in the game
            {                
                SoundDemon(2);
                if (enemy1 == null)
                {
                    enemy1 = Instantiate(snake, new Vector2(point4.x - 1f, point4.y - 0.5f), Quaternion.identity);
                    enemy1.SetActive(true);
                }
                if (enemy2 == null)
                {
                    enemy2 = Instantiate(snake, point1, Quaternion.identity);
                    enemy2.SetActive(true);
                }
                if (enemy3 == null)
                {
                    enemy3 = Instantiate(snake, new Vector2(point4.x + 1f, point4.y - 0.5f), Quaternion.identity);
                    enemy3.SetActive(true);
                }
            }
        }
        if (_countCreating == 2)
        {
            SoundDemon(2);
            if (enemy4 == null)
            {
                enemy4 = Instantiate(spider, new Vector2(point4.x + 0.5f, point4.y), Quaternion.identity);
                enemy4.SetActive(true);
            }
            if (enemy5 == null)
            {
                enemy5 = Instantiate(spider, new Vector2(point4.x - 0.5f, point4.y), Quaternion.identity);
                enemy5.SetActive(true);
            }
        }
        if (_countCreating == 3)
        {
            // At most one Shadow is allowed at a time; the wave is skipped if one already exists.
            if (GameObject.FindGameObjectsWithTag("Shadow").Length < 1)
            {
                SoundDemon(2);
                if (enemy6 == null)
                {
                    // Shadow and lightning spawn on the player's position at this moment, not on a
                    // fixed point.
                    enemy6 = Instantiate(shadow, new Vector2(player.transform.position.x, player.transform.position.y), Quaternion.identity);
                    enemy6.SetActive(true);
                }
            }
        }
        if (_countCreating == 4)
        {
            SoundDemon(2);
            if (enemy7 == null)
            {
                enemy7 = Instantiate(lightning, new Vector2(player.transform.position.x, player.transform.position.y + 1), Quaternion.identity);
                enemy7.SetActive(true);
            }
        }
        yield return new WaitForSeconds(waitingTime / 5);
        _isCreating = false;
        //animation
        _animator.SetBool("Creating", false);
        StopCoroutine("CreatingEnemies");
    }
    IEnumerator BeforeTeleport()
    {
        // The teleport count is only increased after the full wait, so Update keeps _isTeleporting
        // set and does not start a second teleport in the meantime.
        yield return new WaitForSeconds(waitingTime);
        //animation      
        _countTeleport++;
        _animator.SetBool("Teleport", true);
        StartCoroutine("Teleporting");
    }
    IEnumerator Teleporting()
    {
        //effect before teleport
        teleportEffect.SetActive(true);
        // Both boxes stay off while the boss is invisible and moving, so it cannot deal or take
        // damage during the jump.
        hurtBox.SetActive(false);
        hitBox.SetActive(false);
        yield return new WaitForSeconds(0.7f);
        teleportEffect.SetActive(false);
        _spriterenderer.enabled = false;

        yield return new WaitForSeconds(0.3f);
        // The integer Random.Range excludes the upper bound, so the value is 1 to 99. Point1 gets
        // 25 values, point2 and point3 get 25 each, and point4 gets only 24 values (76 to 99).
        _randomPoint = Random.Range(1, 100);
        //point1 condition with percentage 25% to go
        if (_randomPoint <= 25)
        {           
            _rigidbody.transform.position = point1;
        }
        //point2 condition with percentage 25% to go
        if (_randomPoint > 25 && _randomPoint <= 50)
        {           
            _rigidbody.transform.position = point2;
        }
        //point3 condition with percentage 25% to go
        if (_randomPoint > 50 && _randomPoint <= 75)
        {            
            _rigidbody.transform.position = point3;
        }
        //point4 condition with percentage 25% to go
        if (_randomPoint > 75 && _randomPoint <= 100)
        {            
            _rigidbody.transform.position = point4;
        }

        //I move the boss away for a second to avoid damage in the player        
        hurtBox.SetActive(true);
        hitBox.SetActive(true);
        _isTeleporting = false;
        //effect after teleport        
        _spriterenderer.enabled = true;
        _animator.SetBool("Teleport", false);
        StopCoroutine("Teleporting");
    }  
    
    /// <summary>
    /// Called from outside when the boss is hit. Once the battle is finished it only sets the
    /// animator flag and does not teleport.
    /// </summary>
    public void Hurting()
    {
        _animator.SetBool("Teleport", true);
        if (!_isFinish)
        {
            // The hurt teleport takes the place of a scheduled one still waiting.
            StopCoroutine("BeforeTeleport");
            StartCoroutine("TeleportHurting");
        }
    }
    public void FinishBattle()
    {
        _isFinish = true;
        StopCoroutine("BeforCreating");
        StopCoroutine("BeforeTeleport");
        _animator.SetBool("Creating", false);
        _animator.SetBool("Teleport", false);
        barrier.SetActive(false);
        fallingSpirit.SetActive(false);
        spawnBoss.GetComponent<Spwan>().DontRespawn();
        spawnFire.SetActive(true);
        pauseGame.GetComponent<PauseGame>().SoundMaster(1);
        // _history makes sure the second dialogue fires only once, even if FinishBattle is called
        // again.
        if (!_history) //little condition to activate History2
        {
            _history = true;
            history2.GetComponent<DialogueTrigger>().TriggerDialogue();
        }
    }
    public void Dying()
    {
        history3.GetComponent<DialogueTrigger>().TriggerDialogue();
    }
    IEnumerator TeleportHurting()
    {
        yield return new WaitForSeconds(waitingTime / 10);
        _animator.SetBool("Hurt", false);
        StartCoroutine("Teleporting");
    }    
    /// <summary>
    /// The number picks a clip: 1 damage, 2 attack, 3 teleport, 4 dying. Any other value plays
    /// nothing.
    /// </summary>
    public void SoundDemon(int code)
    {
        if (code == 1)
        {
            _audioSource.clip = _audioDamage;
            _audioSource.Play();
        }
        if (code == 2)
        {
            _audioSource.clip = _audioAttack;
            _audioSource.Play();
        }
        if (code == 3)
        {
            _audioSource.clip = _audioTeleport;
            _audioSource.Play();
        }
        if (code == 4)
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
