/*
 * Tracks the forest boss's health and shows it in a HUD bar whose width shrinks with the share of
 * totalHealth left. Each accepted hit shows a percent popup and sets the Hurt animation. It also
 * flashes the hurt object and the sprite, disables the hurt and hit boxes for about a second, and
 * sends Hurting and SoundDemon messages up the hierarchy. Dropping to healthFinish hides the HUD
 * and sends FinishBattle. Dropping to 0 plays death, spawns prefab at the soul object's position
 * and destroys the boss two seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ForestBossHealth : MonoBehaviour
{
    public float totalHealth;
    public float healthFinish;
    public bool isInvulnerable;
    public GameObject soul;
    public GameObject prefab;
    public GameObject hurt;
    public GameObject hurtBox;
    public GameObject hitBox;
    public GameObject HUDMenu;
    public RectTransform heartUI;


    private Animator _animator;
    private SpriteRenderer _renderer;
    private float _health;
    private float _heartSizeX;
    private float _heartSizeY;
    private float _scaleHealth;

    private void Awake()
    {
        _animator = GetComponent<Animator>();
        _renderer = GetComponent<SpriteRenderer>();
        // Full bar size in UI units; Update scales only the width.
        _heartSizeX = 162;
        _heartSizeY = 14;
    }
    private void Start()
    {
        _health = totalHealth;
        isInvulnerable = false;
        HUDMenu.SetActive(true);
        heartUI.sizeDelta = new Vector2(_heartSizeX, _heartSizeY);

    }
    private void Update()
    {
        // While the player is dying, the HUD is hidden and the boss's removal is scheduled five
        // seconds later.
        if(gameObject.GetComponent<ForestBossMove>().GetPlayerDying())
        {
            Destroy(gameObject, 5f);
            HUDMenu.SetActive(false);
        }
        if (_animator.GetCurrentAnimatorStateInfo(0).IsTag("Death"))
        {
            isInvulnerable = true;
        }
        else
        {
            isInvulnerable = false;
        }
        // Width follows the share left: 300 of 600 health gives 0.5 * 162 = 81.
        heartUI.sizeDelta = new Vector2((_health / totalHealth) * _heartSizeX, _heartSizeY);
    }
    public void AddDamage(float amount)
    {
        if (isInvulnerable) 
            return;
        if (!isInvulnerable)
        {
            isInvulnerable = true;
            _health -= amount;
            // Percent of total health for the popup: a totalHealth of 400 and a hit of 20 give
            // (100/400)*20 = 5.
            _scaleHealth =(100/ totalHealth) * amount;
            DamagePopUp.Create(gameObject.transform.position, (int)_scaleHealth, 5, false);
            _animator.SetBool("Hurt", true);
            gameObject.SendMessageUpwards("Hurting");
            StartCoroutine("DeactiveHurt", hurt);
            gameObject.SendMessageUpwards("SoundDemon",1);
            
            // Checked on every accepted hit, so FinishBattle is sent again for each hit at or
            // below the threshold, before the death check.
            if (_health <= healthFinish)
            {
                HUDMenu.SetActive(false);
                gameObject.SendMessageUpwards("FinishBattle");
            }
            if (_health <= 0f)
            {
                gameObject.SendMessageUpwards("SoundDemon", 3);
                _animator.SetTrigger("Death");
                gameObject.SendMessageUpwards("Dying");
                Instantiate(prefab, new Vector2(soul.transform.position.x, soul.transform.position.y), Quaternion.identity);
                StartCoroutine("Die");


            }
        }
    }
    /// <summary>
    /// Shows the passed object and hides both boxes through a 0.5 s flicker. It then waits 0.5 s
    /// more and, if the boss is still alive, restores the boxes and clears Hurt.
    /// </summary>
    IEnumerator DeactiveHurt(GameObject off)
    {
        off.SetActive(true);
        hurtBox.SetActive(false);
        hitBox.SetActive(false);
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
        off.SetActive(false);
        
        yield return new WaitForSeconds(0.5f);
        if (_health <=0)
        {
            isInvulnerable = true;
            StopCoroutine("DeactiveHurt");
        }
        else if (_health > 0)
        {
            isInvulnerable = false;
            _animator.SetBool("Hurt", false);
            hurtBox.SetActive(true);
            hitBox.SetActive(true);
        }
        
    }
    /// <summary>
    /// Hides the hurt object, then destroys the boss after two seconds.
    /// </summary>
    IEnumerator Die()
    {
        hurt.SetActive(false);
        yield return new WaitForSeconds(2f);
        isInvulnerable = false;
        StopCoroutine("Die");
        Destroy(this.gameObject);
    }
    IEnumerator VisualFeedback()
    {
        _renderer.color = Color.cyan;
        yield return new WaitForSeconds(0.1f);
        _renderer.color = Color.white;
    }
    IEnumerator Stunning()
    {
        _animator.SetBool("Stun",true);
        yield return new WaitForSeconds(0.8f);
        _animator.SetBool("Stun",false);
    }
}
