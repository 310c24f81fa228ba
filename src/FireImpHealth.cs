/*
 * Tracks the fire imp's health. A hit shows a damage popup, sends a sound message, flickers the
 * sprite and disables the hurt box. Death spawns the soul effects and destroys the object two
 * seconds later. SendMessageUpwards also reaches FireImpMove on this object, which plays the
 * numbered sound and sets its death flag on Dying.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FireImpHealth : MonoBehaviour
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
        if(gameObject.GetComponent<FireImpMove>().GetPlayerDying())
        {
            // Schedules this object's removal five seconds later.
            Destroy(gameObject, 5f);
        }
        // The flag is rewritten each frame from the animator: set while a Death-tagged state
        // plays, cleared otherwise.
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
            return;
        if (!_isInvulnerable)
        {
            _isInvulnerable = true;
            hurtBox.SetActive(false);
            _health -= amount;
            // The popup shows the hit as a percent of total health: 10 damage with a total of 50
            // gives (100/50)*10 = 20, truncated to int.
            _scaleHealth = (100 / _totalHealth) * amount;
            DamagePopUp.Create(gameObject.transform.position, (int)_scaleHealth, 5, false);
            gameObject.SendMessageUpwards("SoundDemon", 2);
            StartCoroutine("DeactiveHurt");
            if (_health <= 0f)
            {
                gameObject.SendMessageUpwards("SoundDemon", 4);
                gameObject.SendMessageUpwards("Dying");
                _animator.SetTrigger("Death");
                Instantiate(soul, new Vector2(soulPoint.position.x, soulPoint.position.y), Quaternion.identity);
                Instantiate(soulRelease, new Vector2(soulPoint.position.x, soulPoint.position.y), Quaternion.identity);
                StartCoroutine("Die");
            }
        }
    }
    /// <summary>
    /// Flickers the sprite over five 0.1 s waits (0.5 s), then re-enables the hurt box only if the
    /// imp survived.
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

        if (_health <= 0)
        {
            _isInvulnerable = true;
            StopCoroutine("DeactiveHurt");
        }
        else if (_health > 0)
        {
            _isInvulnerable = false;
            hurtBox.SetActive(true);
        }
        
    }

    /// <summary>
    /// Hides the hurt box, waits two seconds, then destroys the object.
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
