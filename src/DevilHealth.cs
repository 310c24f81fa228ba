using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Health for a devil, with the same invulnerability, popup and death flow as the goblin; the death
/// trigger is set by DevilMove.
/// </summary>
public class DevilHealth : MonoBehaviour
{
    #region Variables

    // Variables to know the total health and to add to the total health
    [SerializeField] private float _totalHealth;
    private float _health;
    private float _scaleHealth;


    // Variables to know when the enemies are inmune
    private bool _isInvulnerable;


    // Other scripts to know whats happening
    private Animator _animator;
    private SpriteRenderer _renderer;
    public GameObject soul;
    public GameObject hurtBox;
    public GameObject soulRelease;
    public Transform soulPoint;
    #endregion




    #region Methods

    private void Awake()
    {
        // Gets the components of the animator and the sprite renderer
        _animator = GetComponent<Animator>();
        _renderer = GetComponent<SpriteRenderer>();
    }

    private void Start()
    {
        // Starts with all the defined health and can be damaged
        _health = _totalHealth;
        _isInvulnerable = false;
    }

    private void Update()
    {
        // When the player has died, destroy all enemies of the scene
        if (gameObject.GetComponent<DevilMove>().GetPlayerDying())
        {
            // Scheduled every frame while the player is dying; the first call fixes the five
            // second delay.
            Destroy(gameObject, 5f);
        }

        // When the animator is in the animation tagged as Death then turns invulnerable
        if (_animator.GetCurrentAnimatorStateInfo(0).IsTag("Death"))
        {
            _isInvulnerable = true;
        }
        else
        {
            _isInvulnerable = false;
        }
    }


    // Method to add damage
    public void AddDamage(float amount)
    {

        // If the enemy was already invulnerable then returns
        if (_isInvulnerable)
        {
            return;
        }


        // If the enemy its not invulnerable, receives damage with the parameter amount and starts 
        // the coroutine to flash the sprite when hurt, sends a pop-up message to the screen with the damage taken
        if (!_isInvulnerable)
        {
            _isInvulnerable = true;


            // Starts the coroutine to flash the sprite when is damaged
            gameObject.SendMessageUpwards("SoundDemon", 2);
            hurtBox.SetActive(false);
            _health -= amount;
            // Percent of total health; with total 80 and amount 20 this gives 25. A total of zero
            // divides by zero.
            _scaleHealth = 100 / _totalHealth * amount;
            DamagePopUp.Create(gameObject.transform.position, (int)_scaleHealth, 5, false);
            StartCoroutine("DeactiveHurt");


            // When dies, plays the sound, sends message and starts coroutine, also instantiates the soul object
            if (_health <= 0)
            {
                gameObject.SendMessageUpwards("SoundDemon", 4);
                // DevilMove.Dying sets the flags that LateUpdate turns into the Death trigger.
                gameObject.SendMessageUpwards("Dying");
                Instantiate(soul, new Vector2(soulPoint.position.x, soulPoint.position.y), Quaternion.identity);
                Instantiate(soulRelease, new Vector2(soulPoint.position.x, soulPoint.position.y), Quaternion.identity);
                StartCoroutine("Die");
            }
        }
    }



    // Coroutine to manage the invulnerable animation state
    private IEnumerator DeactiveHurt()
    {

        // Plays an animation to show that it was damaged
        _renderer.color = Color.clear;
        yield return new WaitForSeconds(0.1f);
        _renderer.color = Color.white;
        yield return new WaitForSeconds(0.1f);
        _renderer.color = Color.clear;
        yield return new WaitForSeconds(0.1f);
        _renderer.color = Color.white;
        yield return new WaitForSeconds(0.1f);
        _renderer.color = Color.clear;
        yield return new WaitForSeconds(0.1f);
        _renderer.color = Color.white;


        // If are dead, stops the coroutine and turns invulnerable
        if (_health <= 0)
        {
            // Keeps a dead devil from taking another hit while Die is waiting.
            _isInvulnerable = true;
            StopCoroutine("DeactiveHurt");
        }


        // If are alive then turns off the invulnerability from last hurt condition and activates the hurtbox again if 
        // all conditions that lead here were complied
        else if (_health > 0)
        {
            _isInvulnerable = false;
            hurtBox.SetActive(true);
        }
    }



    // Coroutine to destroy the object after its death animation length
    private IEnumerator Die()
    {
        hurtBox.SetActive(false);
        // Two seconds must cover the death animation before the object is destroyed.
        yield return new WaitForSeconds(2);
        _isInvulnerable = false;
        StopCoroutine("Die");
        Destroy(this.gameObject);
    }
    #endregion
}
