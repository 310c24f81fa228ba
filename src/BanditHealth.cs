/*
 * Tracks this enemy's hit points. AddDamage subtracts a hit, shows it as a percentage of total
 * health in a popup, and runs a 0.5 second blink with the hurt box off. At zero or below it asks
 * the movement component on this object or its parents, by name, to play the death sound and
 * animation. It then spawns soul and release effects at soulPoint and destroys the object two
 * seconds later. Update also schedules removal while the player is dying, and ties invulnerability
 * to a Death-tagged animator state.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BanditHealth : MonoBehaviour
{
    private Animator _animator;
    private SpriteRenderer _renderer;
    [SerializeField] private float _totalHealth;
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
        if (gameObject.GetComponent<BanditMove>().GetPlayerDying())
        {
            Destroy(gameObject, 5f);
        }
        // Rewritten every frame, so outside a Death-tagged state the flag set by AddDamage is
        // false again on the next frame.
        if (_animator.GetCurrentAnimatorStateInfo(0).IsTag("Death"))
        {
            _isInvulnerable = true;
        } else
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
            // Damage as a percent of full health: with _totalHealth 50 and amount 10, 100 / 50 *
            // 10 gives 20, shown as 20 after the cast to int.
            _scaleHealth = (100 / _totalHealth) * amount;
            DamagePopUp.Create(gameObject.transform.position, (int)_scaleHealth, 5, false);
            StartCoroutine("DeactiveHurt");
            if(_health <= 0)
            {
                gameObject.SendMessageUpwards("SoundDemon", 4);
                gameObject.SendMessageUpwards("Dying");
                Instantiate(soul, new Vector2(soulPoint.position.x, soulPoint.position.y), Quaternion.identity);
                Instantiate(soulRelease, new Vector2(soulPoint.position.x, soulPoint.position.y), Quaternion.identity);
                StartCoroutine("Die");
            }
        }
    }

    private IEnumerator DeactiveHurt()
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
        // Only a surviving enemy gets its hurt box back; a dead one keeps it off until Die
        // destroys the object.
        if (_health <= 0)
        {
            _isInvulnerable = true;
            StopCoroutine("DeactiveHurt");
        } else if (_health > 0)
        {
            _isInvulnerable = false;
            hurtBox.SetActive(true);
        }
    }

    private IEnumerator Die()
    {
        hurtBox.SetActive(false);
        yield return new WaitForSeconds(2f);
        _isInvulnerable = false;
        StopCoroutine("Die");
        Destroy(this.gameObject);
    }
}
