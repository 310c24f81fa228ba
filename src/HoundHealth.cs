/*
 * Tracks hound health. AddDamage subtracts the amount, shows a popup and flashes the sprite
 * through DeactiveHurt. At zero or below, it tells the hound to play its death sound and run
 * Dying, spawns the soul objects at soulPoint and removes the hound after two seconds through Die.
 * The hurt box is off while the sprite flashes and comes back on only if health remains.
 */
using System.Collections; //<--- This is the code that allows me to use enumerators.
using System.Collections.Generic;
using UnityEngine;

public class HoundHealth : MonoBehaviour
{
    [SerializeField]
    private float _totalHealth;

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
        // While the player is dying, the hound is scheduled for destruction five seconds later.
        if (gameObject.GetComponent<HoundMove>().GetPlayerDying())
        {
            Destroy(gameObject, 5);
        }

        // Each frame sets _isInvulnerable from whether the base layer state is tagged Death.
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
            // The popup shows damage as a percent of total health: with _totalHealth 50 and amount
            // 10, (100 / 50) * 10 gives 20.
            _scaleHealth = (100 / _totalHealth) * amount;
            DamagePopUp.Create(gameObject.transform.position, (int)_scaleHealth, 5, false);
            StartCoroutine("DeactiveHurt");
            if (_health <= 0)
            {
                gameObject.SendMessageUpwards("SoundDemon", 4);
                gameObject.SendMessageUpwards("Dying");
                Instantiate(soul, new Vector2(soulPoint.position.x, soulPoint.position.y), Quaternion.identity);
                Instantiate(soulRelease, new Vector2(soulPoint.position.x, soulPoint.position.y), Quaternion.identity);
                StartCoroutine("Die");
            }
        }
    }
    /// <summary>
    /// Alternates clear and white every 0.1 seconds over five waits, about half a second of
    /// flicker, then decides from the remaining health.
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
        else if (_health > 0 )
        {
            _isInvulnerable = false;
            hurtBox.SetActive(true); 
        }
    }
    /// <summary>
    /// Destroys the hound two seconds after death, with its hurt box already off.
    /// </summary>
    IEnumerator Die()
    {
        hurtBox.SetActive(false);
        yield return new WaitForSeconds(2);
        _isInvulnerable = false;
        StopCoroutine("Die");
        Destroy(gameObject);
    }
}
