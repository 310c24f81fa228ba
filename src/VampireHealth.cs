/*
 * Tracks a vampire's health. AddDamage is ignored while isInvulnerable is set. Otherwise it
 * subtracts the damage, shows a popup as a percent of total health, triggers Hurt, and runs a
 * blink coroutine that ends the invulnerable window. At zero health or below it triggers Death and
 * spawns the prefab at the soul's position, and Die then disables the barrier and spawner and
 * destroys the vampire after two seconds. The vampire also destroys itself 5 seconds after
 * VampireMove reports the player dying.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class VampireHealth : MonoBehaviour
{
    [Header("Health Variables")]
    public float totalHealth;
    public float healthEnRage;
    public bool isInvulnerable;

    [Header("Attached Components")]
    public GameObject soul;
    public GameObject prefab;
    public GameObject barrier;
    public GameObject spawner;
    public GameObject hurt;
    public GameObject hurtBox;

    private float _health;
    private float _scaleHealth;
    private Animator _animator;
    private SpriteRenderer _renderer;

    private void Awake()
    {
        _animator = GetComponent<Animator>();
        _renderer = GetComponent<SpriteRenderer>();
    }

    // Start is called before the first frame update
    void Start()
    {
        // Health starts full on every Start.
        _health = totalHealth;
    }

    // Update is called once per frame
    void Update()
    {
        if (gameObject.GetComponent<VampireMove>().GetPlayerDying())
        {
            // This is called on every frame while the condition holds, and the earliest scheduled
            // Destroy removes the object.
            Destroy(gameObject, 5);
        }
    }

    public void AddDamage(float amount)
    {
        if (isInvulnerable)
        {
            return;
        }

        // Set first so further hits are ignored until the blink ends or VampireHurt's state exit
        // clears the flag.
        isInvulnerable = true;
        _health -= amount;

        // For example, totalHealth 200 and amount 30 give 100/200*30 = 15. The int cast truncates,
        // so 12.5 shows as 12.
        _scaleHealth = 100 / totalHealth * amount;

        DamagePopUp.Create(gameObject.transform.position, (int)_scaleHealth, 5, false);

        _animator.SetTrigger("Hurt");
        hurtBox.SetActive(false);

        // SoundDemon code 1 marks a hit and code 3 marks death; both go to receivers on this
        // object and its parents.
        gameObject.SendMessageUpwards("SoundDemon", 1);

        StartCoroutine("DeactiveHurt", hurt);

        if (_health <= 0)
        {
            gameObject.SendMessageUpwards("SoundDemon", 3);
            isInvulnerable = true;
            _animator.SetTrigger("Death");
            Instantiate(prefab, new Vector2(soul.transform.position.x, soul.transform.position.y), Quaternion.identity);
            StartCoroutine("Die");
        }
    }

    /// <summary>
    /// Shows off, then alternates clear and white every 0.1 s for about half a second, with the
    /// hurt box kept off throughout.
    /// </summary>
    private IEnumerator DeactiveHurt(GameObject off)
    {
        off.SetActive(true);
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

        // After blinking, a dead vampire stays invulnerable, while a living one regains
        // vulnerability and its hurt box.
        if (_health <= 0)
        {
            isInvulnerable = true;
            StopCoroutine("DeactiveHurt");
        }
        else if (_health > 0)
        {
            isInvulnerable = false;
            hurtBox.SetActive(true);
        }

        off.SetActive(false);
    }

    private IEnumerator Die()
    {
        _animator.SetTrigger("Death");
        gameObject.SendMessageUpwards("SoundDemon", 3);
        hurtBox.SetActive(false);
        // Two one-second waits give two seconds before the barrier and spawner switch off and the
        // vampire is destroyed.
        yield return new WaitForSeconds(1);
        yield return new WaitForSeconds(1);
        StopCoroutine("Die");
        barrier.SetActive(false);
        spawner.SetActive(false);
        Destroy(gameObject);
    }

    private IEnumerator VisualFeedback()
    {
        _renderer.color = Color.red;

        yield return new WaitForSeconds(.1f);

        _renderer.color = Color.white;
    }
}
