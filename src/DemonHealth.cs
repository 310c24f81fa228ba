/*
 * Runs the demon boss's health, damage feedback, enrage and death sequence, and sizes a heart bar
 * from the remaining health. AddDamage is the entry point: it ignores hits while isInvulnerable is
 * set, otherwise subtracts health, shows a popup and starts a blink that lifts the invulnerability
 * afterwards. Falling to healthEnRage sets the animator's EnRage bool and plays a one-time
 * dialogue. Reaching zero triggers the death animation, spawns a prefab at the soul's position,
 * then runs Die, which plays the closing dialogue and asks PauseGame for the next level.
 * isInvulnerable is shared with the animator behaviours, which also clear it.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class DemonHealth : MonoBehaviour
{

    
    public float totalHealth;
    public float healthEnRage;
    public bool isInvulnerable;//mientras que golpean al personaje no puede recibir daño isInvulnerable=false
    public GameObject soul;
    public GameObject prefab;
    public GameObject firstHistory, secondHistory, deadHistory;
    public GameObject hurt;
    public GameObject hurtBox;
    public GameObject HUDMenu;
    public RectTransform heartUI;
    public float _heartSizeX;
    public float _heartSizeY;
    public float _health;

    private Animator _animator;
    private SpriteRenderer _renderer;
    private float _scaleHealth;
    private bool _isHistory;

    [SerializeField] private float _timeStunning;

    private void Awake()
    {
        _animator = GetComponent<Animator>();
        _renderer = GetComponent<SpriteRenderer>();
         // Awake runs after serialization, so these fixed bar dimensions replace whatever the
         // Inspector held for the public fields.
         _heartSizeX=162;
        _heartSizeY=14;
    }
    private void Start()
    {
        _health = totalHealth;
        firstHistory.GetComponent<DialogueTrigger>().TriggerDialogue();
        HUDMenu.SetActive(true);
        heartUI.sizeDelta = new Vector2(_heartSizeX, _heartSizeY);

    }
    private void Update()
    {
        if (GetComponent<DemonMove>().GetPlayerDying()) //Destruimos al diablo,
        {

            // Update keeps running during the 5-second delay, so the HUD is switched off again on
            // every frame until the object is destroyed.
            Destroy(gameObject, 5f);
            HUDMenu.SetActive(false);
        }
        // A "Death"-tagged state keeps the demon invulnerable; the blink and the enrage state
        // clear their own invulnerability when they end.
        if (_animator.GetCurrentAnimatorStateInfo(0).IsTag("Death"))
        {
            isInvulnerable = true;
        }
        // The bar width scales linearly with remaining health, for example 50 of 200 gives 0.25 ×
        // 162 = 40.5 with the height unchanged.
        heartUI.sizeDelta = new Vector2(((_health / totalHealth) * _heartSizeX), _heartSizeY);
    }
    public void AddDamage(float amount)
    {

        if (isInvulnerable) //no me puedo hacer daño por ataque mientras está inbulnerable
        {
            return;
        }
        // This is set before health changes, so any further hits during the blink return early at
        // the check above.
        isInvulnerable = true;
        _health -= amount;
        // The popup shows the hit as a percentage of maximum health, for example 10 damage out of
        // 200 gives (100 / 200) × 10 = 5, which is truncated to an int.
        _scaleHealth = (100f / totalHealth) * amount;
        DamagePopUp.Create(gameObject.transform.position, (int)_scaleHealth, 5, false);
        hurtBox.SetActive(false);
        gameObject.SendMessageUpwards("SoundDemon", 1);

        StartCoroutine("DeactiveHurt", hurt);

        // This runs on every hit at or below the threshold. The bool is simply set again, while
        // _isHistory makes the second dialogue play only once.
        if (_health <= healthEnRage) //Diablo se pone rojo
        {
            _animator.SetBool("EnRage", true);
            if (!_isHistory)
            {
                _isHistory = true;
                secondHistory.GetComponent<DialogueTrigger>().TriggerDialogue();

            }
        }
        // A single hit can satisfy both branches, so enrage and death can start together.
        if (_health <= 0)
        {
            _animator.SetTrigger("Death");
            gameObject.SendMessageUpwards("SoundDemon", 4);
            Instantiate(prefab, new Vector2(soul.transform.position.x, soul.transform.position.y), Quaternion.identity);
            StartCoroutine("Die");
        }
    }


    /// <summary>
    /// The sprite blinks three times over 0.6 seconds. Afterwards the demon stays invulnerable if
    /// dead, or becomes hittable with its hurtbox back, and the passed object is switched off
    /// either way.
    /// </summary>
    IEnumerator DeactiveHurt(GameObject off)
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

    /// <summary>
    /// Waits 2 seconds so the death animation can play, then shows the dead dialogue before moving
    /// to the next level and removing the demon.
    /// </summary>
    IEnumerator Die()
    {
        hurtBox.SetActive(false);
        yield return new WaitForSeconds(2f);
        isInvulnerable = false;
        deadHistory.GetComponent<DialogueTrigger>().TriggerDialogue();
        GameObject.FindGameObjectWithTag("Pause").GetComponent<PauseGame>().NextLevel();
        StopCoroutine("Die");
        Destroy(gameObject);//Diablo desaparece

    }

    IEnumerator VisualFeedback()
    {
        _renderer.color = Color.cyan;
        yield return new WaitForSeconds(0.167f);
        _renderer.color = Color.white;

    }
    IEnumerator VisualEnrage()
    {
        _renderer.color = Color.red;
        yield return new WaitForSeconds(0.167f);
        _renderer.color = Color.white;

    }
    IEnumerator History(GameObject off)
    {
        off.SetActive(true);
        yield return new WaitForSeconds(5f);
        off.SetActive(false);

    }
    /// <summary>
    /// Holds the Stun animator bool for _timeStunning seconds.
    /// </summary>
    IEnumerator Stunning()
    {
        _animator.SetBool("Stun", true);
        yield return new WaitForSeconds(_timeStunning);
        _animator.SetBool("Stun", false);
    }
}
