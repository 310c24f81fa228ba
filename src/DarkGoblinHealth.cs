using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Health for a dark goblin; damage is refused while invulnerable, and reaching zero or below
/// triggers death, souls and a delayed destroy.
/// </summary>
public class DarkGoblinHealth : MonoBehaviour
{
    #region Variables



    // Variables to know the total health and to add to the total health
    [SerializeField] private float _totalHealth;
    private float _health;
    /// <summary>
    /// Damage taken expressed as a percentage of total health, shown in the popup.
    /// </summary>
    private float _scaleHealth;


    // Variables to know when the enemies are inmune
    private bool _isInvulnerable;


    // Other scripts to know whats happening
    private Animator _animator;
    private SpriteRenderer _renderer;

    // Objects to instanciate when die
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
        if (gameObject.GetComponent<DarkGoblinMove>().GetPlayerDying())
        {
            // Scheduled again every frame while the player is dying; the object is removed five
            // seconds after the first call.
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


            // The hurtbox stays off until the flash ends, so a single strike cannot land twice
            // during the flash.
            hurtBox.SetActive(false);
            _health -= amount;
            // Converts raw damage to percent of total health; with total 200 and amount 50 this is
            // 100 / 200 * 50 = 25. A total of zero divides by zero.
            _scaleHealth = 100 / _totalHealth * amount;
            // The cast truncates, so 12.9 percent shows as 12.
            DamagePopUp.Create(gameObject.transform.position, (int)_scaleHealth, 5, false);


            // Starts hurt animation and sends a message to the sounds to play the respective one
            _animator.SetTrigger("Hurt");
            // Sound index 2 selects the damage clip in SoundDemon.
            gameObject.SendMessageUpwards("SoundDemon", 2);


            // Starts the coroutine to flash the sprite when is damaged
            StartCoroutine("DeactiveHurt");


            // When dies, starts animation, sound, sends message and starts coroutine, also instantiates the soul object
            if (_health <= 0)
            {


                gameObject.SendMessageUpwards("SoundDemon", 4);
                _animator.SetTrigger("Death");
                // Dying stops the goblin from turning to face the player.
                gameObject.SendMessageUpwards("Dying");
                // Soul objects are placed at soulPoint with no rotation; both prefabs and
                // soulPoint must be assigned.
                Instantiate(soul, new Vector2(soulPoint.position.x, soulPoint.position.y), Quaternion.identity);
                Instantiate(soulRelease, new Vector2(soulPoint.position.x, soulPoint.position.y), Quaternion.identity);
                StartCoroutine("Die");
            }
        }
    }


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
            // Stays invulnerable after death so later hits do not start a second death.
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
        // Destroys two seconds after death; this delay should cover the death animation.
        hurtBox.SetActive(false);
        yield return new WaitForSeconds(2);
        _isInvulnerable = false;
        StopCoroutine("Die");
        Destroy(this.gameObject);
    }
    #endregion
}
