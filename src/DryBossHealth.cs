/*
 * Tracks the boss's health, draws it as a shrinking bar and handles hurt and death. AddDamage
 * subtracts health, shows a percent popup, flashes the sprite and signals the boss component by
 * message. DeactiveHurt reopens the hurt box afterwards unless health is gone. Die then hides the
 * HUD, advances the level and destroys the boss.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DryBossHealth : MonoBehaviour
{
    [SerializeField] private float _totalHealth;

    private Animator _animator;
    private SpriteRenderer _renderer;

    private float _health;
    private float _heartSizeX;
    private float _heartSizeY;
    private float _scaleHealth;
    private bool _isInvulnerable;

    public GameObject soul;
    public GameObject hurtBox;
    public GameObject soulRelease;
    public GameObject HUDMenu;

    public RectTransform heartUI;

    public Transform soulPoint;

    void Awake()
    {
        _animator = GetComponent<Animator>();
        _renderer = GetComponent<SpriteRenderer>();
        _heartSizeX = 162f;
        // Full size of the health bar. Update scales only its width.
        _heartSizeY = 14f;
    }

    // Start is called before the first frame update
    void Start()
    {
        _health = _totalHealth;
        _isInvulnerable = false;
        HUDMenu.SetActive(true);

        heartUI.sizeDelta = new Vector2(_heartSizeX, _heartSizeY);
    }

    // Update is called once per frame
    void Update()
    {
        if (gameObject.GetComponent<DryBoss>().GetPlayerDying())
        {
            Destroy(gameObject, 5f);
            HUDMenu.SetActive(false);
        }

        if (_animator.GetCurrentAnimatorStateInfo(0).IsTag("Death"))
        {
            // The flag is recomputed every frame from whether the base layer's current state has
            // the Death tag.
            _isInvulnerable = true;
        }
        else
        {
            _isInvulnerable = false;
        }

        // With total 200 and health 150, the bar is 0.75 × 162 = 121.5 wide.
        heartUI.sizeDelta = new Vector2((_health / _totalHealth) * _heartSizeX, _heartSizeY);
    }

    public void AddDamage(float amount)
    {
        if (_isInvulnerable)
        {
            return;
        }
        
        if(!_isInvulnerable)
        {
            // Hiding the hurt box stops further hits until DeactiveHurt ends its 0.5 s flash.
            _isInvulnerable = true;
            hurtBox.SetActive(false);

            _health -= amount;

            // Shows the hit as a percent of total health: 20 against a total of 200 shows 10,
            // truncated to an int.
            _scaleHealth = (100 / _totalHealth) * amount;

            DamagePopUp.Create(gameObject.transform.position, (int)_scaleHealth, 5, false);
            _animator.SetTrigger("Hurt");
            gameObject.SendMessageUpwards("SoundDemon", 4);
            StartCoroutine("DeactiveHurt");

            
            // Death is passed to the boss by messages (death sound, then Dying), and the soul
            // effects are spawned at soulPoint.
            if (_health <= 0)
            {
                gameObject.SendMessageUpwards("SoundDemon", 5);
                _animator.SetTrigger("Death");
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

        // At zero health the hurt box stays off and Die handles the rest.
        if (_health<=0)
        {
            _isInvulnerable = true;
            StopCoroutine("DeactiveHurt");
        }
        else if (_health>0)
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
        HUDMenu.SetActive(false);
        FindObjectOfType<PauseGame>().NextLevel();
        yield return new WaitForSeconds(2f);       
        Destroy(this.gameObject);
        StopCoroutine("Die");
    }
}
