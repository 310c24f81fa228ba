/*
 * Health, damage feedback and death for the bird enemy. AddDamage subtracts a hit, shows a damage
 * pop-up scaled to percent of total health, plays a sound and runs DeactiveHurt, which blinks the
 * sprite and then restores vulnerability if the bird is still alive. At zero health it turns off
 * the optional light, sends the dying sound and Falling messages, fires Death, spawns the soul and
 * release effects at soulPoint and destroys itself after two seconds. Update removes the bird when
 * the player is dying and recomputes _isInvulnerable from the animator state.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BirdHealth : MonoBehaviour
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
    public GameObject lighting;
    public Transform soulPoint;

    private void Awake()
    {
        _animator = GetComponent<Animator>();
        _renderer = GetComponent<SpriteRenderer>();
    }

    void Start()
    {
        _health = _totalHealth;
        _isInvulnerable = false;
    }

    // Update is called once per frame
    void Update()
    {
        // While the player is dying, a destroy is scheduled five seconds out.
        if (gameObject.GetComponent<BirdMove>().GetPlayerDying())
        {
            Destroy(this.gameObject, 5);
        }

        // Recomputed every frame, so outside a state tagged Death the flag is false on the next
        // Update.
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
        if (_isInvulnerable == true)
        {
            return;
        }

        if (_isInvulnerable == false)
        {
            _isInvulnerable = true;
            hurtBox.SetActive(false);
            _health -= amount;

            // Converts the hit to percent of total health. Example: _totalHealth 40 and amount 10
            // give (100 / 40) * 10 = 25, shown as 25.
            _scaleHealth = (100 / _totalHealth) * amount;

            DamagePopUp.Create(gameObject.transform.position, (int)_scaleHealth, 5, false);

            // Code 2 reaches BirdMove.SoundDemon, which plays the wing clip unless the bird is
            // already marked dead.
            gameObject.SendMessageUpwards("SoundDemon", 2);

            StartCoroutine("DeactiveHurt");

            if (_health <= 0)
            {
                // The light is optional; a bird without one skips this step.
                if (lighting != null)
                {
                    lighting.SetActive(false);
                }

                gameObject.SendMessageUpwards("SoundDemon", 3);
                // Falling tells BirdMove to drop straight down and stop its crawl and shout
                // timers.
                gameObject.SendMessageUpwards("Falling");

                _animator.SetTrigger("Death");

                // The soul and the release effect both spawn at soulPoint's x and y, at z 0.
                Instantiate(soul, new Vector2(soulPoint.transform.position.x, soulPoint.transform.position.y), Quaternion.identity);
                Instantiate(soulRelease, new Vector2(soulPoint.transform.position.x, soulPoint.transform.position.y), Quaternion.identity);
                
                StartCoroutine("Die");
            }
        }


    }

    /// <summary>
    /// Alternates clear and white three times with 0.1-second gaps, about half a second in all,
    /// before the health check decides whether hits are accepted again.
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
    /// Gives the death animation two seconds before the object is destroyed.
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
