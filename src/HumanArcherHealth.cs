/*
 * Keeps the archer's health and reacts to hits. AddDamage subtracts the amount, turns hurtBox off,
 * shows a damage popup and sends sound and Hurting messages up the hierarchy. It then starts a
 * flicker coroutine that turns hurtBox back on at the end if health remains. At zero health it
 * sends Dying, spawns the soul objects at soulPoint and has Die destroy the archer two seconds
 * later.
 */
using System.Collections;
using UnityEngine;

public class HumanArcherHealth : MonoBehaviour
{
    [SerializeField] private float _totalHealth;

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
        _renderer = GetComponent<SpriteRenderer>();
    }

    private void Start()
    {
        _health = _totalHealth;
        _isInvulnerable = false;
    }

    private void Update()
    {
        if(gameObject.GetComponent<HumanArcherMove>().GetPlayerDying())
        {
            // While the player is dying, the archer is scheduled for removal after 5 seconds and
            // the reset below is skipped.
            Destroy(gameObject, 5f);
            return;
        }

        // The flag is cleared every other frame, so it only stops repeat hits within one frame;
        // hurtBox stays off until DeactiveHurt finishes.
        _isInvulnerable = false;
    }

    public void AddDamage(float amount)
    {
        if (_isInvulnerable)
            return;

        if (!_isInvulnerable)
        {
            _isInvulnerable = true;
            gameObject.SendMessageUpwards("SoundDemon", 2);
            hurtBox.SetActive(false);
            _health -= amount;
            // Damage as a percentage of _totalHealth: with a total of 50 and an amount of 10,
            // 100/50*10 gives 20, which the popup shows truncated to an int.
            _scaleHealth = (100 / _totalHealth) * amount;
            DamagePopUp.Create(gameObject.transform.position, (int)_scaleHealth, 5, false);
            gameObject.SendMessageUpwards("Hurting");
            StartCoroutine("DeactiveHurt");

            if (_health <= 0)
            {
                gameObject.SendMessageUpwards("SoundDemon", 4);
                gameObject.SendMessageUpwards("Dying");
                Instantiate(soul, new Vector2(soulPoint.position.x,soulPoint.position.y), Quaternion.identity);
                Instantiate(soulRelease, new Vector2(soulPoint.position.x,soulPoint.position.y), Quaternion.identity);
                StartCoroutine("Die");
            }
        }
    }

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

        // After five 0.1 second waits a living archer turns hurtBox back on; a dead one keeps it
        // off while Die runs.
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

    private IEnumerator Die()
    {
        hurtBox.SetActive(false);
        yield return new WaitForSeconds(2f);
        _isInvulnerable = false;
        StopCoroutine("Die");
        Destroy(gameObject);
    }
}
