/*
 * Tracks the boss's health and shrinks a heart bar to match. On each accepted hit it becomes
 * invulnerable, flashes and disables its hurt box until the flash ends. At zero health it plays
 * death, spawns soul effects and ends the boss fight. After further delays it spawns the dry boss
 * and destroys itself. _isInvulnerable is shared between Update, AddDamage and the coroutines.
 * Update rewrites it every frame from the animator's Death tag.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
public class DragonBossHealth : MonoBehaviour
{
     [SerializeField] private float _totalHealth;

    public GameObject soul;
    public GameObject hurtBox;
    public GameObject soulRelease;
    public GameObject HUDMenu;
    public GameObject dryboss;
    
    public RectTransform heartUI;
    public Transform soulPoint;
    private Animator _animator;
    private SpriteRenderer _renderer;

    private float _health;
    private float _heartSizeX;
    private float _heartSizeY;
    private float _scaleHealth;

  
    private bool _isInvulnerable;
    private void Awake() 
    {
        _animator = GetComponent<Animator>();
        _renderer = GetComponent<SpriteRenderer>();
        // Full bar size. The width is scaled from this value in Update.
        _heartSizeX = 162;
        _heartSizeY = 14;
    }
    private void Start()
    {
        _health = _totalHealth;
        
        _isInvulnerable = false;
        HUDMenu.SetActive(true);
        heartUI.sizeDelta = new Vector2(_heartSizeX, _heartSizeY);   
    }
    private void Update() 
    {
       
        if (gameObject.GetComponent<DragonBossMove>().GetPlayerDying())
        {
            Destroy(gameObject,5f);
            HUDMenu.SetActive(false);
        }
        // Invulnerability follows whether the layer-0 state is tagged Death, so it is re-set on
        // every frame.
        if (_animator.GetCurrentAnimatorStateInfo(0).IsTag("Death"))
            {
                _isInvulnerable = true;
            }
            else
            {
                _isInvulnerable = false;
            }

        // With total 200 and health 50, the width is 0.25 × 162 = 40.5.
        heartUI.sizeDelta = new Vector2(_health/_totalHealth * (_heartSizeX), _heartSizeY);
    }

    public void AddDamage(float amount)
    {
       if(_isInvulnerable) 
       {
            return;
       }
        if(!_isInvulnerable)
        {
           
            _isInvulnerable = true; 
            hurtBox.SetActive(false);
            _health -= amount;

            // Converts the hit to a percent of total health. Dealing 10 out of 200 shows 5, cast
            // to an int.
            _scaleHealth = 100f/_totalHealth * amount;
            DamagePopUp.Create(gameObject.transform.position, (int)_scaleHealth, 5, false);
            _animator.SetTrigger("Hurt");          
            gameObject.SendMessageUpwards("SoundDemon", 2);
            
            // Flashes the sprite clear and white three times over 0.6 s, then restores hittability
            // if the boss is still alive.
            StartCoroutine("DeactiveHurt");
        
            if(_health <= 0)
            {
               gameObject.SendMessageUpwards("SoundDemon", 4);
               _animator.SetTrigger("Death");
               gameObject.SendMessageUpwards("Dying");
               // Both effects spawn at soulPoint with no rotation.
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
        
        if(_health <= 0)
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
    /// <summary>
    /// Two seconds after death it hides the HUD and reports the fight's end. Four seconds later it
    /// starts DryBoss, about 10.2 s before the boss object is removed.
    /// </summary>
    private IEnumerator Die()
    {
        hurtBox.SetActive(false);
        yield return new WaitForSeconds(2f);
        _isInvulnerable = false;
        HUDMenu.SetActive(false);
      
        FindObjectOfType<PauseGame>().BossFightEnd();
        yield return new WaitForSeconds(4f);
        StartCoroutine("DryBoss");
        StopCoroutine("Die"); 
    }

    private IEnumerator DryBoss() 
    {
        hurtBox.SetActive(false);
        yield return new WaitForSeconds(4f);
        // Spawns the replacement 0.3 units below this boss, then destroys this object 0.2 s later.
        GameObject _drybossInstance = Instantiate(dryboss, new Vector2(transform.position.x, transform.position.y-0.3f), Quaternion.identity);
        _drybossInstance.SetActive(true);

        yield return new WaitForSeconds(0.2f);
        Destroy(transform.gameObject);
    }
}
