/*
 * Tracks a bat's health and plays out its hits and death. AddDamage subtracts health, hides the
 * hurt box, shows a damage pop-up and starts a short flash. At zero or below it also tells BatMove
 * on the same object to fall, spawns two soul objects and removes the bat after two seconds. Apart
 * from that, the bat is scheduled for removal in five seconds once the player is dying.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BatHealth : MonoBehaviour
{
    [SerializeField]
    private float _totalHealth;

    public GameObject soul;
    public GameObject hurtBox;
    public GameObject soulRelease;
    public Transform soulPoint;

    private Animator _animator;
    private SpriteRenderer _renderer;

    private float _health;
    private float _scaleHealth;
    private bool _isInvulnerable;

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
        if (gameObject.GetComponent<BatMove>().GetPlayerDying())
        {
            Destroy(gameObject, 5f);
        }

        // The flag is rewritten every frame from the base layer's state tag, so it reads true only
        // while a Death-tagged state plays, whatever AddDamage or the coroutines set.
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
            gameObject.SendMessageUpwards("SoundDemon", 2);
            hurtBox.SetActive(false);
            _health -= amount;

            // Converts the damage to a percentage of total health, which the int cast truncates: a
            // total of 30 and an amount of 10 give 33.33, shown as 33.
            _scaleHealth = 100 / _totalHealth * amount;
            DamagePopUp.Create(gameObject.transform.position, (int)_scaleHealth, 5, false);

            StartCoroutine("DeactiveHurt");

            if (_health <= 0)
            {
                gameObject.SendMessageUpwards("SoundDemon", 4);
                gameObject.SendMessageUpwards("DyingState");
                Instantiate(soul, new Vector2(soulPoint.position.x, soulPoint.position.y), Quaternion.identity);
                Instantiate(soulRelease, new Vector2(soulPoint.position.x, soulPoint.position.y), Quaternion.identity);
                StartCoroutine("Die");
            }
        }
    }

    /// <summary>
    /// Switches the sprite between clear and white six times in 0.1 s steps, about 0.6 s in all. It
    /// then restores the hurt box only if the bat survived.
    /// </summary>
    IEnumerator DeactiveHurt()
    {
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

    IEnumerator Die()
    {
        hurtBox.SetActive(false);
        yield return new WaitForSeconds(2);
        _isInvulnerable = false;
        StopCoroutine("Die");
        Destroy(this.gameObject);
    }

    

}
