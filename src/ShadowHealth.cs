/*
 * Tracks a shadow enemy's health and runs three timed sequences as coroutines started by name: a
 * hit flicker, a death fade and a lifetime despawn. AddDamage is the entry point. It sets
 * _isInvincible and disables hurtBox, then starts DeactiveHurt, which restores both only while
 * health stays above zero. At zero health it also spawns the soul prefab, sends CurePlayer upward
 * and starts Die. Dying starts in Start and removes the object after timeLiving seconds whether or
 * not it was hit, and Update schedules removal once the sibling ShadowMove reports the player is
 * dying.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ShadowHealth : MonoBehaviour
{
    /// <summary>
    /// Current health, set to totalHealth in Start and lowered only by AddDamage.
    /// </summary>
    private float _health;
    /// <summary>
    /// Size of the latest hit as a percentage of totalHealth, which is the number shown in the
    /// damage popup.
    /// </summary>
    private float _scaleHealth;
    private Rigidbody2D _rigidbody;
    private Animator _animator;
    private SpriteRenderer _renderer;
    private Collider2D _collider;
    /// <summary>
    /// Set on each accepted hit so that further hits are ignored until DeactiveHurt clears it.
    /// </summary>
    private bool _isInvincible;
    public float totalHealth;
    /// <summary>
    /// Seconds the Dying coroutine waits before starting the despawn fade.
    /// </summary>
    public float timeLiving;
    public GameObject soul; //alma del enemigo
    public GameObject prefab; //prefab de la alma
    public GameObject riversoul;
    public GameObject hurt; //Sombra parpadeando en rojo
    public GameObject attacking; //Rango del ataque
    public GameObject lighting; // Efectos de Luz
    /// <summary>
    /// Switched off while the shadow is invincible or fading, and on again only when it is
    /// hittable.
    /// </summary>
    public GameObject hurtBox;
    public GameObject hitBox;

    private void Awake()
    {
        _rigidbody = GetComponent<Rigidbody2D>();
        _animator = GetComponent<Animator>();
        _renderer = GetComponent<SpriteRenderer>();
        _collider = GetComponent<Collider2D>();
    }
    
    // Start is called before the first frame update
    void Start()
    {
        _health = totalHealth;
        // Started by name so StopCoroutine("Dying") can end it. The lifetime countdown begins at
        // spawn, not at the first hit.
        StartCoroutine("Dying");
    }

    private void Update()
    {
        // Checked every frame. While the player is dying, this schedules removal of the shadow
        // five seconds later.
        if (gameObject.GetComponent<ShadowMove>().GetPlayerDying()==true)
        {
            Destroy(this.gameObject,5);
        }
    }

    public void AddDamage(float amount)
    {
        if (_isInvincible)
        {
            return;
        }

        // Set before anything else so that a second hit in the same frame returns early. The
        // hurtBox is switched off for the same window.
        _isInvincible = true;
        hurtBox.SetActive(false);
        _health -= amount;
        // Example: totalHealth 40 and amount 10 give 100 / 40 * 10 = 25, so the popup shows 25.
        // That is the hit's share of full health in percent, truncated to an int.
        _scaleHealth = 100f / totalHealth * amount;
        DamagePopUp.Create(gameObject.transform.position,(int)_scaleHealth,5, true);
        gameObject.SendMessageUpwards("SoundDemon", 1);
        
        //Accion cuando recibe daño
        StartCoroutine("DeactiveHurt", hurt);

        // Death path. DeactiveHurt later sees health at or below zero and leaves _isInvincible
        // set, so no later hit reaches this block again.
        if (_health <= 0)
        {
            attacking.SetActive(false);
            // lighting may be left unassigned, so it is only switched off when present.
            if (lighting != null)
            {
                lighting.SetActive(false);
            }

            _animator.SetBool("Walk", false);
            _animator.SetBool("Attack",false);
            _animator.SetTrigger("Death");
            // Runs any CurePlayer receiver on this object or its parents, such as ShadowMove's,
            // which heals the player by healthCure.
            gameObject.SendMessageUpwards("CurePlayer");
            // The soul prefab spawns at the soul object's x and y with no rotation.
            Instantiate(prefab, new Vector2(soul.transform.position.x, soul.transform.position.y), Quaternion.identity);
            StartCoroutine("Die");
        }
    }

    //Corrutina del dano
    private IEnumerator DeactiveHurt(GameObject off)
    {
        // off is the object passed in by AddDamage. It stays visible for the whole flicker and is
        // hidden at the end.
        off.SetActive(true);

        // Three clear-to-white blinks of 0.1 s per step, about 0.5 s in total, before
        // invincibility is decided.
        _renderer.color = Color.clear;
        yield return new WaitForSeconds(.1f);
        _renderer.color = Color.white;
        yield return new WaitForSeconds(.1f);

        _renderer.color = Color.clear;
        yield return new WaitForSeconds(.1f);
        _renderer.color = Color.white;
        yield return new WaitForSeconds(.1f);

        _renderer.color = Color.clear;
        yield return new WaitForSeconds(.1f);
        _renderer.color = Color.white;

        // Only a living shadow becomes hittable again. A dead one stays invincible while Die runs.
        if (_health <= 0)
        {
            _isInvincible = true;
            StopCoroutine("DeactiveHurt");
        }
        else if (_health > 0)
        {
            _isInvincible = false;
            hurtBox.SetActive(true);
        }

        off.SetActive(false);
    }

    //Corrutina de muerte de la sombra
    private IEnumerator Die()
    {
        // In ShadowMove.SoundDemon, code 3 selects the dying clip.
        gameObject.SendMessageUpwards("SoundDemon", 3);
        
        // Both boxes stay off during the fade, so the dying shadow neither hits nor is hit.
        hitBox.SetActive(false);
        hurtBox.SetActive(false);

        // Ten clear-to-white blinks at 0.1 s per step, about 2 s in total, ending on clear.
        _renderer.color = Color.clear;
        yield return new WaitForSeconds(.1f);
        _renderer.color = Color.white;
        yield return new WaitForSeconds(.1f);

        _renderer.color = Color.clear;
        yield return new WaitForSeconds(.1f);
        _renderer.color = Color.white;
        yield return new WaitForSeconds(.1f);

        _renderer.color = Color.clear;
        yield return new WaitForSeconds(.1f);
        _renderer.color = Color.white;
        yield return new WaitForSeconds(.1f);

        _renderer.color = Color.clear;
        yield return new WaitForSeconds(.1f);
        _renderer.color = Color.white;
        yield return new WaitForSeconds(.1f);

        _renderer.color = Color.clear;
        yield return new WaitForSeconds(.1f);
        _renderer.color = Color.white;
        yield return new WaitForSeconds(.1f);

        _renderer.color = Color.clear;
        yield return new WaitForSeconds(.1f);
        _renderer.color = Color.white;
        yield return new WaitForSeconds(.1f);

        _renderer.color = Color.clear;
        yield return new WaitForSeconds(.1f);
        _renderer.color = Color.white;
        yield return new WaitForSeconds(.1f);

        _renderer.color = Color.clear;
        yield return new WaitForSeconds(.1f);
        _renderer.color = Color.white;
        yield return new WaitForSeconds(.1f);

        _renderer.color = Color.clear;
        yield return new WaitForSeconds(.1f);
        _renderer.color = Color.white;
        yield return new WaitForSeconds(.1f);

        _renderer.color = Color.clear;
        yield return new WaitForSeconds(.1f);
        _renderer.color = Color.white;
        yield return new WaitForSeconds(.1f);
        _renderer.color = Color.clear;

        // Boxes and invincibility are restored just before the object is destroyed.
        _isInvincible = false;
        hitBox.SetActive(true);
        hurtBox.SetActive(true);
        
        StopCoroutine("Die");
        Destroy(gameObject);
    }

    /// <summary>
    /// Lifetime despawn: waits timeLiving seconds, then plays the dying clip and runs the same
    /// ten-blink fade as Die and destroys the object.
    /// </summary>
    private IEnumerator Dying()
    {
        // Runs from Start regardless of damage, so a shadow lasts at most timeLiving seconds plus
        // the roughly 2 s fade.
        yield return new WaitForSeconds(timeLiving);
        gameObject.SendMessageUpwards("SoundDemon", 3);

        // Stops a Die fade already in progress, so only this coroutine goes on to Destroy.
        StopCoroutine("Die");
        hitBox.SetActive(false);
        hurtBox.SetActive(false);

        _renderer.color = Color.clear;
        yield return new WaitForSeconds(.1f);
        _renderer.color = Color.white;
        yield return new WaitForSeconds(.1f);

        _renderer.color = Color.clear;
        yield return new WaitForSeconds(.1f);
        _renderer.color = Color.white;
        yield return new WaitForSeconds(.1f);

        _renderer.color = Color.clear;
        yield return new WaitForSeconds(.1f);
        _renderer.color = Color.white;
        yield return new WaitForSeconds(.1f);

        _renderer.color = Color.clear;
        yield return new WaitForSeconds(.1f);
        _renderer.color = Color.white;
        yield return new WaitForSeconds(.1f);

        _renderer.color = Color.clear;
        yield return new WaitForSeconds(.1f);
        _renderer.color = Color.white;
        yield return new WaitForSeconds(.1f);

        _renderer.color = Color.clear;
        yield return new WaitForSeconds(.1f);
        _renderer.color = Color.white;
        yield return new WaitForSeconds(.1f);

        _renderer.color = Color.clear;
        yield return new WaitForSeconds(.1f);
        _renderer.color = Color.white;
        yield return new WaitForSeconds(.1f);

        _renderer.color = Color.clear;
        yield return new WaitForSeconds(.1f);
        _renderer.color = Color.white;
        yield return new WaitForSeconds(.1f);

        _renderer.color = Color.clear;
        yield return new WaitForSeconds(.1f);
        _renderer.color = Color.white;
        yield return new WaitForSeconds(.1f);

        _renderer.color = Color.clear;
        yield return new WaitForSeconds(.1f);
        _renderer.color = Color.white;
        yield return new WaitForSeconds(.1f);
        _renderer.color = Color.clear;

        _isInvincible = false;
        hitBox.SetActive(true);
        hurtBox.SetActive(true);

        StopCoroutine("Dying");
        Destroy(gameObject);
    }
}
