using System.Collections;
using TMPro;
using UnityEngine;

/// <summary>
/// Health, hit invulnerability, hurt-box toggling and death for an archer enemy; the shared flag
/// isInvulnerable is also written by the ArcherHurt animator state.
/// </summary>
public class ArcherHealth : MonoBehaviour
{
    public float totalHealth;
    public float healthEnRage;

    public bool isInvulnerable;

    public GameObject soul;
    public GameObject prefab;
    public GameObject hurt;
    public GameObject hurtBox;
    public GameObject hitBox;

    private float _health;
    private float _scaleHealth;
    private Animator _animator;
    private SpriteRenderer _renderer;

    private void Awake()
    {
        _animator = GetComponent<Animator>();
        _renderer = GetComponent<SpriteRenderer>();
    }
    private void Start()
    {
        _health = totalHealth;
    }
    private void Update()
    {
        if (gameObject.GetComponent<ArcherMove>().GetPlayerDying())
        {
            Destroy(gameObject, 5f);
        }
    }

    /// <summary>
    /// A hit while invulnerable or dead is ignored entirely, so the flag set next is what limits
    /// damage to one hit per 0.35 s window, and the death runs once.
    /// </summary>
    public void AddDamage(float amount)
    {
        if (isInvulnerable || _health <= 0f) return;

        isInvulnerable = true;

        _health -= amount;
        // Popup shows damage as a percentage of full health: with totalHealth 200 and amount 50 it
        // shows 25.
        _scaleHealth = (100 / totalHealth) * amount;
        DamagePopUp.Create(gameObject.transform.position, (int)_scaleHealth, 5, false);
        _animator.SetTrigger("Hurt");
        hurtBox.SetActive(false);
        gameObject.SendMessageUpwards("SoundDemon",1);
        // Started by name so it can be stopped by name; it reopens the hurt box only if the archer
        // survived.
        StartCoroutine("DeactiveHurt");

        // On death the flag is set too; as the hurt state clears it on exit, the health check
        // above is what keeps further hits out during the two-second death animation.
        if (_health <= 0f)
        {
            gameObject.SendMessageUpwards("SoundDemon", 3);
            isInvulnerable = true;
            _animator.SetTrigger("Death");
            Instantiate(prefab, new Vector2(soul.transform.position.x, soul.transform.position.y), Quaternion.identity);
            StartCoroutine("Die");
        }
    }

    private IEnumerator DeactiveHurt()
    {
        yield return new WaitForSeconds(0.35f);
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

    private IEnumerator Die()
    {
        yield return new WaitForSeconds(2f);
        isInvulnerable = false;
        StopCoroutine("Die");
        Destroy(gameObject);
    }

    private IEnumerator VisualFeedback()
    {
        _renderer.color = Color.cyan;
        yield return new WaitForSeconds(0.1f);
        _renderer.color = Color.white;
    }
}
