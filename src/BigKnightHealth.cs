/*
 * Tracks the boss's health and drives its death. AddDamage subtracts a hit, plays sounds through
 * SendMessageUpwards, and briefly shows the hurt object while the hurtBox is off. When health
 * reaches zero it fires the Death trigger, spawns the soul prefab and runs Die, which turns the
 * elevator on and then destroys the boss. Update watches for the player vanishing and recomputes
 * isInvulnerable from the animator state each frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BigKnightHealth : MonoBehaviour
{
    public float totalHealth;
    float _health;

    public float healthEnRage;
    public GameObject soul, prefab, elevator;

    public bool isInvulnerable;
    Animator _animator;

    public GameObject hurt;
    public GameObject hurtBox;

    [SerializeField] private float _timeStunnig;

    SpriteRenderer _renderer;

    private void Awake()
    {
        _animator = GetComponent<Animator>();
        _renderer = GetComponent<SpriteRenderer>();
    }

    void Start()
    {
        _health = totalHealth;
    }

    // Update is called once per frame
    void Update()
    {
        // With no Player-tagged object left, the boss removes itself and switches the
        // Elevator-tagged object off.
        if ((GameObject.FindGameObjectsWithTag("Player")).Length < 1)
        {
            Destroy(this.gameObject);
            GameObject.FindGameObjectWithTag("Elevator").GetComponent<Elevator>().ElevatorOff();
        }

        // The flag is overwritten every frame, so outside a state tagged Death it reads false on
        // the next Update, whatever AddDamage or the coroutines set.
        if (_animator.GetCurrentAnimatorStateInfo(0).IsTag("Death"))
        {
            isInvulnerable = true;
        }
        else
        {
            isInvulnerable = false;
        }

    }

    /// <summary>
    /// Example: with totalHealth 10 and hits of 4, health goes 10, 6, 2, -2, and only the third hit
    /// starts the death sequence.
    /// </summary>
    public void AddDamage(float amount)
    {
        if (isInvulnerable == true)
        {
            return;
        }

        // The hurtBox is disabled here and re-enabled only by DeactiveHurt, and only while health
        // stays above zero.
        isInvulnerable = true;
        hurtBox.SetActive(false);
        _health -= amount;

        // Code 1 selects the damage clip in BigKnightMove.SoundDemon, if that method is on this
        // object or a parent.
        gameObject.SendMessageUpwards("SoundDemon", 1);
        // The hurt object is passed in so the coroutine can show it for 0.35 seconds and then hide
        // it again.
        StartCoroutine("DeactiveHurt", hurt);

        if (_health <= 0)
        {
            // Code 3 selects the dying clip.
            gameObject.SendMessageUpwards("SoundDemon", 3);
            _animator.SetTrigger("Death");
            // Only the x and y of the soul transform are used, so the prefab spawns at z 0.
            Instantiate(prefab, new Vector2(soul.transform.position.x, soul.transform.position.y), Quaternion.identity);
            StartCoroutine("Die");
        }


    }

    /// <summary>
    /// After 0.35 seconds a dead boss stays invulnerable, while a living one becomes hittable again
    /// and gets its hurtBox back. The passed object is hidden in both cases.
    /// </summary>
    IEnumerator DeactiveHurt(GameObject off)
    {
        off.SetActive(true);

        yield return new WaitForSeconds(0.35f);
        if(_health <= 0)
        {
            isInvulnerable = true;
            StopCoroutine("DeactiveHurt");
        }
        else if(_health > 0)
        {
            isInvulnerable = false;
            hurtBox.SetActive(true);
        }
        
        off.SetActive(false);
        
    }

    /// <summary>
    /// Waits two seconds in total, which gives the death animation time to play, then activates the
    /// assigned elevator and destroys the boss.
    /// </summary>
    IEnumerator Die()
    {
        hurtBox.SetActive(false);

        yield return new WaitForSeconds(1f);

        yield return new WaitForSeconds(1f);

        StopCoroutine("Die");

        elevator.GetComponent<Elevator>().ElevatorActive();       
        Destroy(this.gameObject);
    }

    /// <summary>
    /// Tints the sprite red for 0.1 seconds, then sets it to plain white rather than back to a
    /// stored colour.
    /// </summary>
    IEnumerator VisualFeedback()
    {
        _renderer.color = Color.red;

        yield return new WaitForSeconds(0.1f);

        _renderer.color = Color.white;
    }

    /// <summary>
    /// Fires Hurt and holds Stun true for _timeStunnig seconds before clearing it.
    /// </summary>
    IEnumerator Stunning()
    {
        _animator.SetTrigger("Hurt");
        _animator.SetBool("Stun", true);

        yield return new WaitForSeconds(_timeStunnig);

        _animator.SetBool("Stun", false);

    }
}
