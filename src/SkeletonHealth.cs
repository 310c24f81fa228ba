/*
 * Tracks a skeleton's health and gates damage with isInvulnerable. Each frame, Update forces the
 * flag on during Death-tagged states and off otherwise, and removes the skeleton once no
 * Player-tagged object exists. AddDamage sets the flag, hides hurtBox and starts DeactiveHurt,
 * which restores both after 0.35 s if health remains. At zero or below, AddDamage also plays the
 * dying sound, triggers Death, spawns the soul prefab and starts Die, which destroys the object
 * after 2 s.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SkeletonHealth : MonoBehaviour
{
    private float _health;
    [SerializeField] private float _timeStunnig;
    public float totalHealth;
    public float healthEnRage;
    public bool isInvulnerable;
    public GameObject soul; //alma del enemigo
    public GameObject prefab; //prefab de la alma
    public GameObject hurt;
    public GameObject hurtBox;
    public GameObject hitBox;
    private Animator _animator;
    private SpriteRenderer _renderer;

    private void Awake()
    {
        _animator = GetComponent<Animator>();
        _renderer = GetComponent<SpriteRenderer>();
    }

    // Start is called before the first frame update
    void Start()
    {
        _health = totalHealth;
        isInvulnerable = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (GameObject.FindGameObjectsWithTag("Player").Length<1)
        {
            Destroy(this.gameObject);
        }
        
        // Runs every frame, so outside a Death-tagged state the flag set by AddDamage is cleared
        // again on the next Update.
        if (_animator.GetCurrentAnimatorStateInfo(0).IsTag("Death"))
        {
            isInvulnerable = true;
        }
        else
        {
            isInvulnerable = false;
        }
    }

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
            hurtBox.SetActive(false);
            gameObject.SendMessageUpwards("SoundDemon",1);
            StartCoroutine("DeactiveHurt");

            // Death check after subtracting, so a hit that takes health exactly to 0 also kills.
            if (_health <= 0)
            {
                gameObject.SendMessageUpwards("SoundDemon",3);
                _animator.SetTrigger("Death");
                Instantiate(prefab, new Vector2(soul.transform.position.x, soul.transform.position.y), Quaternion.identity);
                StartCoroutine("Die");
            }
        }
    }
    
    //Corrutina del dano
    private IEnumerator DeactiveHurt()
    {
        // The hurt window lasts 0.35 s before health decides whether hurtBox returns.
        yield return new WaitForSeconds(.35f);
        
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
    }
    
    private IEnumerator Die()
    {
        // The hurtBox stays off for the 2 s before the object is destroyed.
        hurtBox.SetActive(false);
        
        yield return new WaitForSeconds(2f);
        isInvulnerable = false;
        StopCoroutine("Die");
        Destroy(gameObject);
    }
    
    private IEnumerator VisualFeedback()
    {
       // Tints the sprite cyan for 0.1 s, then returns it to white.
       _renderer.color = Color.cyan;
        yield return new WaitForSeconds(.1f);
        _renderer.color = Color.white;

    }

    private IEnumerator Stunning()
    {
        // Holds the Stun bool for _timeStunnig seconds.
        _animator.SetBool("Stun", true);
        yield return new WaitForSeconds(_timeStunnig);
        _animator.SetBool("Stun", false);
    }
}
