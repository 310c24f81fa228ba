/*
 * Keeps hit points for a dragon enemy that also carries DragonMove, and answers each hit with a
 * damage popup, hurt animation, sound and blinking. A hit is ignored while invulnerable; Update
 * sets that flag while the Death animation state plays and clears it every other frame. At zero
 * health it plays death, sends Dying, spawns soul objects and destroys the dragon two seconds
 * later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DragonHealth : MonoBehaviour
{
    [SerializeField] private float _totalHealth;

    private Animator _animator;
    private SpriteRenderer _renderer;
    private float _health;
    private float _scaleHealth;
    private bool _isInvulnerable;

    public GameObject soul;
    public GameObject hurtBox;
    public GameObject soulRelease;
    public Transform soulPoint; 

    private void Awake()
    {
        _animator = GetComponent<Animator>();
        _renderer = GetComponent<SpriteRenderer>();
    }

    private void Start()
    {
        _health = _totalHealth;
        _isInvulnerable = false;
    }

    private void Update()
    {
        // Once the player is dying, the dragon is removed after five seconds.
        if (gameObject.GetComponent<DragonMove>().GetPlayerDying())
        {
            Destroy(gameObject, 5f);
        }

        if (_animator.GetCurrentAnimatorStateInfo(0).IsTag("Death"))
        {
            _isInvulnerable = true;
        }
        else
        {
            _isInvulnerable = false; 
        }
    }

    public void AddDamage(float amount)
    {
        if (_isInvulnerable)
        {
            return;
        }

        if (!_isInvulnerable)
        {
            _isInvulnerable = true;

            hurtBox.SetActive(false);

            _health -= amount;
            // The popup shows damage as a percentage of total health: with 200 total and a 30 hit,
            // 100 / 200 * 30 = 15. Sounds and Dying go out through SendMessageUpwards, which
            // reaches DragonMove on this same object.
            _scaleHealth = (100 / _totalHealth) * amount;

            DamagePopUp.Create(gameObject.transform.position, (int)_scaleHealth, 5, false);

            _animator.SetTrigger("Hurt");
            gameObject.SendMessageUpwards("SoundDemon", 2);

            StartCoroutine("DeactiveHurt");

            if (_health <= 0f)
            {
                gameObject.SendMessageUpwards("SoundDemon", 4);
                _animator.SetTrigger("Death");
                gameObject.SendMessageUpwards("Dying");
                Instantiate(soul, new Vector2(soulPoint.position.x, soulPoint.position.y), Quaternion.identity);
                Instantiate(soulRelease, new Vector2(soulPoint.position.x, soulPoint.position.y), Quaternion.identity);
                StartCoroutine("Die");
            }
        }
    }

    /// <summary>
    /// Blinks the sprite three times over 0.5 s; afterwards a living dragon gets its hurtBox back,
    /// while a dead one keeps it off.
    /// </summary>
    IEnumerator DeactiveHurt()
    {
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

        if (_health <= 0f)
        {
            _isInvulnerable = true;
            StopCoroutine("DeactiveHurt");
        }
        else if(_health > 0f)
        {
            _isInvulnerable = false;
            hurtBox.SetActive(true);
        }
    }

    /// <summary>
    /// Turns the hurtBox off, leaves 2 s for the death animation, then destroys the dragon.
    /// </summary>
    IEnumerator Die()
    {
        hurtBox.SetActive(false);
        yield return new WaitForSeconds(2f);
        _isInvulnerable = false;
        StopCoroutine("Die");
        Destroy(this.gameObject);
    }
}
