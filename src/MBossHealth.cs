/*
 * Tracks the boss's health and runs its hurt, enrage and death sequence while sizing a HUD bar to
 * the health left. AddDamage subtracts each hit, shows a popup, sets animator flags and starts
 * DeactiveHurt. DeactiveHurt blinks the sprite with the hurt and hit boxes off, then restores them
 * if the boss survives. Update rescales heartUI and sets isInvulnerable from layer 0's Death tag
 * each frame. Dialogue objects fire at start, on first reaching healthEnRage, and after death.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MBossHealth : MonoBehaviour
{
    public float _health;
    public float _heartSizeX;
    public float _heartSizeY;
    private float _scaleHealth;

    private Animator _animator;

    public float totalHealth;
    public float healthEnRage;
    public bool isInvulnerable;
    public GameObject soul;
    public GameObject prefab;
    public GameObject firstHistory;
    public GameObject secondHistory;
    public GameObject deathHistory;
    public GameObject hurt; //Animação do sangue na tela
    public GameObject hurtBox;
    public GameObject hitBox;
    public GameObject HUDMenu;
    public RectTransform heartUI;

    private SpriteRenderer _renderer;
    private bool _isHistory;

    private void Awake()
    {
        _animator = GetComponent<Animator>();
        _renderer = GetComponent<SpriteRenderer>();
        // These overwrite any inspector values, so the full bar is 162 by 14 and Update scales
        // only its width: 50 of 200 health gives a width of 40.5.
        _heartSizeX = 162f;
        _heartSizeY = 14f;
    }

    private void Start()
    {
        _health = totalHealth;
        
        firstHistory.GetComponent<DialogueTrigger>().TriggerDialogue();

        HUDMenu.SetActive(true);
        //Pega o valor de Vida do chefe e coloca na barra de vida branca
        heartUI.sizeDelta = new Vector2(_heartSizeX, _heartSizeY);
    }

    private void Update()
    {
        // On each frame that the player is dying, the boss is set to be destroyed after 5 seconds
        // and the HUD is hidden.
        if(this.gameObject.GetComponent<MBossMove>().GetPlayerDying())
        {
            Destroy(this.gameObject, 5f);
            HUDMenu.SetActive(false);
        }
            
        if(_animator.GetCurrentAnimatorStateInfo(0).IsTag("Death"))
        {
            isInvulnerable = true;
        }
        else
        {
            isInvulnerable = false;
        }

        //Pega o valor de Vida do chefe e coloca na barra de vida branca
        heartUI.sizeDelta = new Vector2((_health / totalHealth) * _heartSizeX, _heartSizeY);
    }

    /// <summary>
    /// Hits that arrive while isInvulnerable is set are dropped; otherwise the flag is raised at
    /// once, so later hits are ignored until it is cleared.
    /// </summary>
    public void AddDamage(float amount)
    {
        if (isInvulnerable)
        {
            return;
        }

        if (!isInvulnerable)
        {
            isInvulnerable = true;
            _health -= amount;
            // The popup value is the hit as a percent of totalHealth, cut to an int: 20 damage
            // against 200 total gives 10.
            _scaleHealth = (100f / totalHealth) * amount;

            //Mostrar no inimigo o dano sofrido
            DamagePopUp.Create(gameObject.transform.position, (int)_scaleHealth, 5, false);

            _animator.SetBool("Hurt", true);
            StartCoroutine("DeactiveHurt", hurt);


            gameObject.SendMessageUpwards("SoundDemon", 1); //Demon damaging

            //Trigger animaçãode enrage
            if(_health <= healthEnRage)
            {
                // Enrage is set on every hit at or below healthEnRage, but _isHistory lets the
                // second dialogue play only once.
                _animator.SetBool("Enrage", true);
                if(!_isHistory)
                {
                    _isHistory = true;
                    secondHistory.GetComponent<DialogueTrigger>().TriggerDialogue();
                }
            }

            //Verificar se o inimigo esta vivo
            if (_health <= 0)
            {
                gameObject.SendMessageUpwards("SoundDemon", 3);
                _animator.SetTrigger("Death");
                Instantiate(prefab, new Vector2(soul.transform.position.x, soul.transform.position.y), Quaternion.identity);
                StartCoroutine("Die");
            }
        }
    }

    /// <summary>
    /// Five clear-and-white blinks at 0.1 s steps plus a 0.5 s wait bring the boxes back about 1 s
    /// after the hit; if health has reached zero they stay off and invulnerability stays on.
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

        if(_health <= 0)
        {
            isInvulnerable = true;
            StopCoroutine("DeactiveHurt");
        }
        else if(_health > 0)
        {
            isInvulnerable = false;
            _animator.SetBool("Hurt", false);
            hurtBox.SetActive(true);
            hitBox.SetActive(true);
        }
    }

    /// <summary>
    /// Two seconds after death the death dialogue starts, then the Pause-tagged object's PauseGame
    /// is asked for NextLevel and the boss is destroyed.
    /// </summary>
    IEnumerator Die()
    {
        hurtBox.SetActive(false);
        _animator.SetTrigger("Death");
        gameObject.SendMessageUpwards("SoundDemon", 4);
        yield return new WaitForSeconds(1f);
        yield return new WaitForSeconds(1f);
        deathHistory.GetComponent<DialogueTrigger>().TriggerDialogue();
        StopCoroutine("Die");
        GameObject.FindGameObjectWithTag("Pause").GetComponent<PauseGame>().NextLevel();
        Destroy(gameObject);
        
    }

    IEnumerator VisualFeedback()
    {
        _renderer.color = Color.red;
        yield return new WaitForSeconds(.167f);
        _renderer.color = Color.white;
    }

    IEnumerator VisualEnrage()
    {
        _renderer.color = Color.red;
        yield return new WaitForSeconds(.167f);
        _renderer.color = Color.white;
    }

    private IEnumerator History(GameObject off)
    {
        off.SetActive(true);
        yield return new WaitForSeconds(5f);
        off.SetActive(false);
    }

}
