/*
 * A projectile that moves like FireBall but removes its GameObject instead of deactivating it,
 * with each power from 0 to 4 choosing its own hit response. Start schedules removal after
 * livingTime, clears any leftover Impact trigger, plays a start clip for power 4 and mirrors the
 * sprite for power 3. A hit damages and knocks back the player, drains a guard's energy or meets
 * the ground. The projectile is then destroyed at once or after _destroyTime while Impact plays.
 * Its AudioSource follows visibility, except for power 4.
 */
using UnityEngine;

public class FireEnemy : MonoBehaviour
{
    public float speed;
    public float livingTime;
    public float damage;
    public float knockBack;
    public int power;
    [SerializeField]
    private float _destroyTime;

    public Vector2 direction;
    public AudioClip audioStart;
    public AudioClip audioImpact;
    Rigidbody2D _rigidbody;

    SpriteRenderer _renderer;
    Animator _animator;
    AudioSource _audioSource;

    [SerializeField]
    float _takeEnergy;

    private void Awake()
    {
        _renderer = GetComponent<SpriteRenderer>();
        _rigidbody = GetComponent<Rigidbody2D>();
        _animator = GetComponent<Animator>();
        _audioSource = GetComponent<AudioSource>();
    }
    private void Start()
    {
        // This runs whatever is hit, so a projectile that never touches anything still disappears
        // after livingTime seconds.
        Destroy(gameObject, livingTime);
        _animator.ResetTrigger("Impact");
        GetComponent<Collider2D>().enabled = true;
        if (power == 4)
        {
            _audioSource.PlayOneShot(audioStart);
        }
        if (power == 3)
        {
            // _rigidbody.transform is this object's own transform, so power 3 starts mirrored: a
            // scale of (2, 1, 1) becomes (-2, 1, 1).
            _rigidbody.transform.localScale = new Vector3(_rigidbody.transform.localScale.x * -1, _rigidbody.transform.localScale.y, _rigidbody.transform.localScale.z);
        }
    }

    private void FixedUpdate()
    {
        // As in FireBall, the velocity has magnitude speed along direction, and the
        // FireBall3-tagged state zeroes speed from the next physics step on.
        Vector2 velocity = direction.normalized * speed;
        _rigidbody.velocity = velocity;

        if (_animator.GetCurrentAnimatorStateInfo(0).IsTag("FireBall3"))
        {
            speed = 0;
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        // A delayed Destroy leaves the object active, so a player or guard hit that plays Impact
        // also turns the collider off; that blocks further hits during _destroyTime.
        if (gameObject.activeSelf)
        {
            // A collider has one tag, so at most one branch inside a power block runs per trigger.
            // A power outside 0 to 4 matches no block, and the projectile passes through
            // everything until livingTime ends.
            if (power == 0)
            {
                if (collision.CompareTag("Player") && gameObject.activeSelf && GameObject.FindGameObjectsWithTag("Player").Length > 1)
                {
                    FindObjectOfType<Player>().GetComponent<PlayerHealth>().AddDamage(damage, false);
                    FindObjectOfType<Player>().GetComponent<Player>().KnockBack(knockBack, gameObject.transform.position);
                    _animator.SetTrigger("Impact");
                    GetComponent<Collider2D>().enabled = false;
                    // With two arguments this is the static Object.Destroy with a delay, not the
                    // parameterless Destroy method of this class.
                    Destroy(gameObject, _destroyTime);
                }
                if (collision.CompareTag("Guard") && gameObject.activeSelf && GameObject.FindGameObjectsWithTag("Player").Length > 1)
                {
                    // Powers 0 to 3 all send the same _takeEnergy to guards, unlike FireBall,
                    // which sends damage times 90 for power 0.
                    collision.SendMessageUpwards("TakeEnergy", _takeEnergy);
                    _animator.SetTrigger("Impact");
                    // As in FireBall, the knockback lands on a Player found in the scene, away
                    // from the projectile, and not on the guard.
                    FindObjectOfType<Player>().GetComponent<Player>().KnockBack(knockBack, gameObject.transform.position);
                    GetComponent<Collider2D>().enabled = false;
                    Destroy(gameObject, _destroyTime);
                }
                // Ground hits leave the collider on, so another trigger entry during _destroyTime
                // plays Impact again and schedules another Destroy. The earliest scheduled one
                // removes the object.
                if (collision.CompareTag("Ground") && gameObject.activeSelf)
                {
                    _animator.SetTrigger("Impact");
                    Destroy(gameObject, _destroyTime);
                }
            }
            // Power 1 removes the object at the end of this frame without the Impact animation, so
            // neither its collider nor _destroyTime plays a part.
            if (power == 1)
            {
                if (collision.CompareTag("Player") && gameObject.activeSelf && GameObject.FindGameObjectsWithTag("Player").Length > 1)
                {
                    FindObjectOfType<Player>().GetComponent<PlayerHealth>().AddDamage(damage, false);
                    FindObjectOfType<Player>().GetComponent<Player>().KnockBack(knockBack, gameObject.transform.position);
                    Destroy(gameObject);
                }
                if (collision.CompareTag("Guard") && gameObject.activeSelf && GameObject.FindGameObjectsWithTag("Player").Length > 1)
                {
                    collision.SendMessageUpwards("TakeEnergy", _takeEnergy);
                    FindObjectOfType<Player>().GetComponent<Player>().KnockBack(knockBack, gameObject.transform.position);
                    Destroy(gameObject);
                }
                if (collision.CompareTag("Ground") && gameObject.activeSelf)
                {
                    Destroy(gameObject);
                }
            }
            // Power 2 damages the player and drains guards without any knockback, and otherwise
            // acts like power 0.
            if (power == 2)
            {
                if (collision.CompareTag("Player") && gameObject.activeSelf && GameObject.FindGameObjectsWithTag("Player").Length > 1)
                {
                    FindObjectOfType<Player>().GetComponent<PlayerHealth>().AddDamage(damage, false);
                    _animator.SetTrigger("Impact");
                    GetComponent<Collider2D>().enabled = false;
                    Destroy(gameObject, _destroyTime);
                }
                if (collision.CompareTag("Guard") && gameObject.activeSelf && GameObject.FindGameObjectsWithTag("Player").Length > 1)
                {
                    collision.SendMessageUpwards("TakeEnergy", _takeEnergy);
                    _animator.SetTrigger("Impact");
                    GetComponent<Collider2D>().enabled = false;
                    Destroy(gameObject, _destroyTime);
                }
                if (collision.CompareTag("Ground") && gameObject.activeSelf)
                {
                    _animator.SetTrigger("Impact");
                    Destroy(gameObject, _destroyTime);
                }
            }
            // Power 3 handles hits exactly as power 0 does. Only its mirrored scale at Start sets
            // it apart.
            if (power == 3)
            {
                if (collision.CompareTag("Player") && gameObject.activeSelf && GameObject.FindGameObjectsWithTag("Player").Length > 1)
                {
                    FindObjectOfType<Player>().GetComponent<PlayerHealth>().AddDamage(damage, false);
                    FindObjectOfType<Player>().GetComponent<Player>().KnockBack(knockBack, gameObject.transform.position);
                    _animator.SetTrigger("Impact");
                    GetComponent<Collider2D>().enabled = false;
                    Destroy(gameObject, _destroyTime);
                }
                if (collision.CompareTag("Guard") && gameObject.activeSelf && GameObject.FindGameObjectsWithTag("Player").Length > 1)
                {
                    collision.SendMessageUpwards("TakeEnergy", _takeEnergy);
                    _animator.SetTrigger("Impact");
                    FindObjectOfType<Player>().GetComponent<Player>().KnockBack(knockBack, gameObject.transform.position);
                    GetComponent<Collider2D>().enabled = false;
                    Destroy(gameObject, _destroyTime);
                }
                if (collision.CompareTag("Ground") && gameObject.activeSelf)
                {
                    _animator.SetTrigger("Impact");
                    Destroy(gameObject, _destroyTime);
                }
            }
            if (power == 4)
            {
                // Power 4 plays audioImpact with PlayOneShot, which layers the clip over whatever
                // the source is playing instead of replacing its clip.
                if (collision.CompareTag("Player") && gameObject.activeSelf && GameObject.FindGameObjectsWithTag("Player").Length > 1)
                {
                    _animator.SetTrigger("Impact");
                    FindObjectOfType<Player>().GetComponent<PlayerHealth>().AddDamage(damage, false);
                    FindObjectOfType<Player>().GetComponent<Player>().KnockBack(knockBack, gameObject.transform.position);
                    _audioSource.PlayOneShot(audioImpact);
                    GetComponent<Collider2D>().enabled = false;
                    Destroy(gameObject, _destroyTime);
                }
                // Unlike powers 0 to 3, a power 4 guard hit sends no TakeEnergy. The guard loses
                // nothing, and only the player is knocked back.
                if (collision.CompareTag("Guard") && gameObject.activeSelf && GameObject.FindGameObjectsWithTag("Player").Length > 1)
                {
                    // Only this branch zeroes speed itself, so the projectile halts at the next
                    // physics step even if the animator never reaches the FireBall3-tagged state.
                    speed = 0;
                    _animator.SetTrigger("Impact");
                    FindObjectOfType<Player>().GetComponent<Player>().KnockBack(knockBack, gameObject.transform.position);
                    _audioSource.PlayOneShot(audioImpact);
                    GetComponent<Collider2D>().enabled = false;
                    Destroy(gameObject, _destroyTime);
                }
                if (collision.CompareTag("Ground") && gameObject.activeSelf)
                {
                    _animator.SetTrigger("Impact");
                    _audioSource.PlayOneShot(audioImpact);
                    Destroy(gameObject, _destroyTime);
                }
            }
        }
    }
    /// <summary>
    /// Removes the whole GameObject, unlike FireBall's Destroy, which only deactivates it.
    /// </summary>
    public void Destroy()
    {
        Destroy(gameObject);
    }

    private void OnBecameInvisible()
    {
        // Power 4 skips both Stop and Play, so visibility never changes its AudioSource.
        if(power != 4)
        {
            _audioSource.Stop();
        }
    }

    private void OnBecameVisible()
    {
        if (power != 4)
        {
            _audioSource.Play();
        }
    }
}
