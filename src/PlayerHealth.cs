/*
 * Runs the player's health, hits, invincibility windows, low-health heartbeat and
 * death-and-respawn sequence. Every frame, Update derives flags from animator tags and resizes the
 * heart bar from the health fraction. AddDamage uses those flags to reject or apply a hit, then
 * starts either DeactiveInvincible or PlayerDeath. Invincibility and hurtCollider work as a pair:
 * a hit or death sets invincibility and turns the collider off, and those coroutines restore both.
 * canPause is cleared during hits and death and restored by the coroutines, by ResumingGame or by
 * SetCanPause.
 */
using System.Collections;
using UnityEngine;

public class PlayerHealth : MonoBehaviour
{
    public float totalHealth, protection;
    public int leafSelector;
    bool canPause, playerDying;
    float _heartSizeY, _heartSizeX, _timer, _fadeSpeed, _protection,_scaledDamage;
    bool _isRecovering, _isInvincible, _magicShield, _isAttacking, _isHeart;
    [SerializeField]float _health;
    SpriteRenderer _renderer;
    Animator _animator;    
    Player _controller;
    public RectTransform heartUI;
    public GameObject timeController, hurt, hordes, pauseGame;
    public GameObject hurtCollider;
    public GameObject heartSound;
    public GameObject heartEffect;
    MenuScript menu;
    PauseGame pause;

    private void Awake()
    {
        _renderer = GetComponent<SpriteRenderer>();
        // Full heart bar size in UI units. Only the width is scaled by health later.
        _heartSizeY = 12f; _heartSizeX = 82f;
        _animator = GetComponent<Animator>();
        _controller = GetComponent<Player>();
        menu = FindObjectOfType<MenuScript>();
        pause = FindObjectOfType<PauseGame>();
    }
    void Start()
    {
        _health = totalHealth;
        heartUI.sizeDelta = new Vector2(_heartSizeX, _heartSizeY);               
        _isInvincible = false;
        _isAttacking = false;
        _fadeSpeed = 0.1f;
        _timer = Time.time;
        // Protection is a divisor. At 1, incoming damage is unchanged.
        _protection = 1f;
        canPause = true;
        playerDying = false;
    }
    void Update()
    {
        // Resets a non-positive protection to 1 before the next hit divides by it.
        if (_protection <= 0f)        
            _protection = 1f;        
        
        protection = _protection;

        // While a "Recovery" state plays, AddDamage ignores all hits.
        if (_animator.GetCurrentAnimatorStateInfo(0).IsTag("Recovery"))       
            _isRecovering = true;        
        else
            _isRecovering = false;
        
        // The magic shield sets invincibility every frame. Without it, invincibility is cleared
        // only while the hurt collider is on, so a hit or death keeps it until they turn it back on.
        if (_magicShield == true) 
            _isInvincible = true;
        else if (_magicShield == false && hurtCollider.activeSelf)
            _isInvincible = false;
        
        // The attack flag only suppresses the hurt animation and sound in AddDamage. Damage is
        // still taken.
        if (_animator.GetCurrentAnimatorStateInfo(0).IsTag("Attack") || _animator.GetCurrentAnimatorStateInfo(0).IsTag("AttackStrong"))
            _isAttacking = true;
        else
            _isAttacking = false;  
        
        // Guard or tackle turns invincibility on but never off here. It is cleared by the shield
        // check above on a later frame once the hurt collider is active.
        if (_animator.GetCurrentAnimatorStateInfo(0).IsTag("OnGuard") || _animator.GetCurrentAnimatorStateInfo(0).IsTag("Tackle"))
            _isInvincible = true;
        else
        {
            // Any frame outside guard or tackle clears the dying flag and the static isDead flag
            // on SpawnMega.
            playerDying = false;
            SpawnMega.isDead = false;
        }
        
        // Heartbeat zone is above 0 and at or below a tenth of max. With totalHealth 100, health 1
        // to 10 triggers it. _isHeart stops a second HeartEffect from starting while one runs.
        if (_health <= totalHealth / 10 && _health> 0)
        {
            if (heartSound != null&& heartEffect !=null)
            {
                heartSound.SetActive(true);
                if (_isHeart == false)
                {
                    _isHeart = true;
                    StartCoroutine("HeartEffect");
                }
            }
        }
        else if (_health <= 0 || _health > totalHealth / 10)
        {
            // Covers the dead and healthy ranges, turning the heartbeat sound and effect off.
            if (heartSound != null)
            {
                heartSound.SetActive(false);
                heartEffect.SetActive(false);
            }
        }
        
        // Health 50 of 100 gives a bar 41 units wide.
        heartUI.sizeDelta = new Vector2(_health / totalHealth * _heartSizeX, _heartSizeY);
    }
    /// <summary>
    /// A hit is ignored while inactive, invincible or recovering. isCritical only changes the
    /// popup. An amount of 20 with protection 2 removes 10 health and shows 10.
    /// </summary>
    public void AddDamage(float amount, bool isCritical)
    {
        if (gameObject.activeSelf == true && _isInvincible == false && _isRecovering == false)
        {            
            // Invincibility is set at once, so a second hit in the same frame is rejected.
            _isInvincible = true;
            hurtCollider.SetActive(false);            
            _scaledDamage = amount / _protection;
            DamagePopUp.Create(gameObject.transform.position, (int)_scaledDamage, 1,isCritical);
            CineMachineScript.Instance.CameraShake(1f, 0.1f);
            _health -= amount / _protection;
            canPause = false;
            // Health is clamped to 0, then the death trigger and the PlayerDeath coroutine start.
            if (_health <= 0)
            {
                _health = 0;
                if (gameObject.GetComponent<Player>().GetInShadow() == true)                
                    gameObject.SendMessageUpwards("Sighting");
                
                _animator.SetTrigger("Death");
                canPause = false;
                StartCoroutine("PlayerDeath");
            }            
            else if (_health > 0)
            {
                // While attacking, the hurt animation, sound and shadow alert are skipped. The
                // invincibility window still runs.
                if (_isAttacking == false)
                {
                    _animator.SetTrigger("Hurt");
                    gameObject.SendMessageUpwards("SoundDamage", 5);                    
                    if (gameObject.GetComponent<Player>().GetInShadow() == true)                    
                        gameObject.SendMessageUpwards("Sighting");
                    
                }
                StartCoroutine("DeactiveInvincible");
            }
        }
    }
    /// <summary>
    /// Heals and clamps to totalHealth. The sound code 9, green tint and NormalizeColor message run
    /// whether or not the object is active.
    /// </summary>
    public void AddHealth(float amount)
    {
        if (gameObject.activeSelf == true)
        {
            _health += amount;
            DamagePopUp.Create(gameObject.transform.position, amount, 2,false);
            if (_health >= totalHealth)            
                _health = totalHealth;
        }
        gameObject.SendMessageUpwards("SoundDamage", 9);
        _renderer.color = Color.green;
        gameObject.SendMessageUpwards("NormalizeColor");
    }
    /// <summary>
    /// Stores the shield state. Update turns it into invincibility every frame.
    /// </summary>
    public void IsInvincible(bool itIs)
    {
        _magicShield = itIs;
    }
    /// <summary>
    /// Selector 1 sets the damage divisor, so an amount of 2 halves hits. Selector 2 only records
    /// the selector and updates the icon. Other selectors do nothing.
    /// </summary>
    public void SpiritsProtection(float amount,int selector)
    {
        if (selector == 1)
        {
            _protection = amount;
            leafSelector = selector;
            gameObject.SendMessageUpwards("LeafProtectionIcon");
        }
        if (selector == 2)
        {
            leafSelector = selector;
            gameObject.SendMessageUpwards("LeafProtectionIcon");
        }
    }
    public void ResumingGame()
    {
        canPause = true;
    }
    /// <summary>
    /// Starts the death sequence directly, ignoring health, invincibility and recovery checks.
    /// Health itself is not changed.
    /// </summary>
    public void IntoTheHole()
    {        
        _isInvincible = true;
        hurtCollider.SetActive(false);
        _animator.SetTrigger("Death");
        CineMachineScript.Instance.CameraShake(1f, 0.1f);
        gameObject.SendMessageUpwards("Sighting");
        gameObject.SendMessageUpwards("SoundDamage", 16);
        canPause = false;
        StartCoroutine("PlayerDeath");
    }
    /// <summary>
    /// Timeline: the hurt prefab appears at 0.1 s, pausing is allowed again at 0.3 s, the sprite
    /// blinks from 0.6 s, and invincibility ends at 1.1 s.
    /// </summary>
    IEnumerator DeactiveInvincible()
    {
        yield return new WaitForSeconds(0.1f);
        Instantiate(hurt, new Vector2(this.gameObject.transform.position.x, this.gameObject.transform.position.y + 0f), Quaternion.identity, transform);
        yield return new WaitForSeconds(0.2f);
        canPause = true;
        yield return new WaitForSeconds(0.3f);        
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
        _isInvincible = false;
        hurtCollider.SetActive(true);
    }
    /// <summary>
    /// Fades alpha 1 to 0.75 to 0.5 to 0.25 to 0 in 0.25 s steps after 0.638 s, then hides the
    /// sprite. Respawn work begins at 0.638 + 0.75 + 4.157 = 5.545 s, the same length as the death
    /// sound for code 13.
    /// </summary>
    IEnumerator PlayerDeath()
    {
        Color tmp = _renderer.color;
        _renderer.color = Color.white;
        // tmp is a copy of the color, so setting its alpha only takes effect when it is assigned
        // back to the renderer.
        pause.AudioStop();        
        tmp.a = 1f;        
        this.gameObject.SendMessageUpwards("SoundDamage", 13);
        yield return new WaitForSeconds(0.100f);
        yield return new WaitForSeconds(0.538f);
        tmp.a = 0.75f;
        _renderer.color = tmp;
        yield return new WaitForSeconds(0.25f);
        tmp.a = 0.5f;
        _renderer.color = tmp;
        yield return new WaitForSeconds(0.25f);
        tmp.a = 0.25f;
        _renderer.color = tmp;
        yield return new WaitForSeconds(0.25f);
        tmp.a = 0f;
        _renderer.color = tmp;
        gameObject.GetComponent<SpriteRenderer>().enabled = false;
        yield return new WaitForSeconds(4.157f);
        int _getSouls = GameObject.FindGameObjectsWithTag("SoulPlayer").Length;
        this.gameObject.SendMessageUpwards("SoulRelease");
        this.gameObject.SendMessageUpwards("AddMana",100f);
        this.gameObject.SendMessageUpwards("AddEnergy",100f);
        // Sent while the object is still active, so AddHealth's active check passes and health
        // refills before deactivation.
        this.gameObject.SendMessageUpwards("AddHealth",totalHealth);        
        this.gameObject.SendMessageUpwards("UseMagic");
        hurtCollider.SetActive(true);
        _isInvincible = false;        
        gameObject.GetComponent<SpriteRenderer>().enabled = true;
        menu.DeathMenu();
        canPause = true;
        timeController.SetActive(false);
        StopCoroutine("PlayerDeath");
        // Deactivating the GameObject also stops this component's running coroutines.
        gameObject.SetActive(false);
    }
    /// <summary>
    /// Shows the effect for 0.4 s, then clears _isHeart so Update starts the next pulse while
    /// health stays low.
    /// </summary>
    IEnumerator HeartEffect()
    {      
        heartEffect.SetActive(true);
        yield return new WaitForSeconds(0.1f);
        yield return new WaitForSeconds(0.1f);
        yield return new WaitForSeconds(0.1f);
        yield return new WaitForSeconds(0.1f);
        heartEffect.SetActive(false);
        _isHeart = false;
    }

    public void SetCanPause(bool state)
    {
        canPause = state;
    }
    public bool GetCanPause()
    {
        return canPause;
    }
    public bool GetPlayerDying()
    {
        return playerDying;
    }
}
