/*
 * Tracks the bear's health and handles hits and death. AddDamage subtracts the hit, shows the
 * damage as a percentage of total health, plays the hurt trigger and sound, and starts a blink
 * that ends invulnerability. When health reaches zero, it sends Stoping to the bear, hides the
 * optional lighting, spawns the soul prefab, and starts Die, which plays death and destroys the
 * bear after 2 s. Stunning is reached from BearAttack by message.
 */
using System.Collections;
using TMPro;
using UnityEngine;

public class BearHealth : MonoBehaviour
{
    public float totalHealth;
    public float healthEnRage;

    public bool isInvulnerable;

    public GameObject soul;
    public GameObject prefab;
    public GameObject hurt;
    public GameObject lighting;
    public GameObject hurtBox;

    private float _health;
    private float _scaleHealth;
    private Animator _animator;
    private SpriteRenderer _renderer;
    private Rigidbody2D _rigidbody2D;

    private void Awake()
    {
        _animator = GetComponent<Animator>();
        _renderer = GetComponent<SpriteRenderer>();
        _rigidbody2D = GetComponent<Rigidbody2D>();
    }
    private void Start()
    {
        _health = totalHealth;
    }
    private void Update()
    {
        // Once the player is dying, the bear is set to be destroyed in 5 s.
        if (gameObject.GetComponent<BearMove>().GetPlayerDying())
        {
            Destroy(gameObject, 5f);
        }
    }

    public void AddDamage(float amount)
    {
        // A hit is refused only while invulnerable; the blink keeps the flag set for its 0.6 s.
        if (isInvulnerable) return;

        isInvulnerable = true;
        hurtBox.SetActive(false);
        _health -= amount;
        // Shows the hit as a share of total health: totalHealth 200 and amount 20 give 10.
        _scaleHealth = (100 / totalHealth) * amount;
        DamagePopUp.Create(gameObject.transform.position, (int)_scaleHealth, 5, false);
        _animator.SetTrigger("Hurt");
        gameObject.SendMessageUpwards("SoundDemon", 1);
        StartCoroutine("DeactiveHurt");
        

        if (_health <= 0f)
        {

            // Stoping is sent to this object; BearMove's _isStop, which only Stoping sets, holds
            // the bear's speed at zero.
            gameObject.SendMessage("Stoping");
            
            // The lighting object is optional and is skipped when unset.
            if (lighting != null)
            {
                lighting.SetActive(false);
            }
            Instantiate(prefab, new Vector2(soul.transform.position.x, soul.transform.position.y), Quaternion.identity);
            isInvulnerable = true;
            StartCoroutine("Die");
        }
    }

    /// <summary>
    /// Blinks the sprite between clear and white three times, 0.1 s per step, 0.6 s in all, then
    /// reopens the hurtbox only if the bear is still alive.
    /// </summary>
    private IEnumerator DeactiveHurt()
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
            isInvulnerable = true;
            StopCoroutine("DeactiveHurt");
        }
        else if (_health > 0f)
        {
            isInvulnerable = false;
            hurtBox.SetActive(true);
        }
    }

    /// <summary>
    /// Death trigger and sound fire at once; the object is destroyed 2 s later.
    /// </summary>
    private IEnumerator Die()
    {
        _animator.SetTrigger("Death");
        gameObject.SendMessageUpwards("SoundDemon", 3);
        yield return new WaitForSeconds(2f);
        isInvulnerable = false;
        StopCoroutine("Die");
        Destroy(gameObject);
    }
    private IEnumerator VisualFeedback()
    {
        _renderer.color = Color.red;
        yield return new WaitForSeconds(0.1f);
        _renderer.color = Color.white;
    }
    private IEnumerator Stunning()
    {
        // Holds the Stun bool for 0.8 s.
        _animator.SetBool("Stun",true);
        yield return new WaitForSeconds(0.8f);
        _animator.SetBool("Stun", false);
    }
    private void OnDisable()
    {
        // Disabling the bear schedules its destruction one second later.
        Destroy(gameObject,1);
    }
}
