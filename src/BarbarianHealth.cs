/*
 * Keeps this enemy's hit points. AddDamage lowers health, shows the hit as a percent of total
 * health, plays the damage sound through the movement script and blinks the sprite for half a
 * second with the hurt box off. When health reaches zero it plays the death sound and animation,
 * spawns soul effects at soulPoint and destroys the object after two seconds. Update removes the
 * enemy at once if the player is dying.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BarbarianHealth : MonoBehaviour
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
        if (gameObject.GetComponent<BarbarianMove>().GetPlayerDying())
        {
            Destroy(gameObject);
        }
        // Set from the animator each frame: true only while a Death-tagged state plays, so a hit's
        // flag is otherwise cleared on the next frame.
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
            // Popup value: _totalHealth 80 and amount 20 give 100 / 80 * 20 = 25, shown as 25.
            _scaleHealth = (100 / _totalHealth) * amount;
            DamagePopUp.Create(gameObject.transform.position, (int)_scaleHealth , 5, false);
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

    /// <summary>
    /// Five 0.1 second waits alternate clear and white, giving three blinks in 0.5 seconds; the
    /// hurt box is restored only if health is still above zero.
    /// </summary>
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
        if (_health <= 0)
        {
            _isInvulnerable = true;
            StopCoroutine("DeactiveHurt");
        }
        else if(_health > 0)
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
