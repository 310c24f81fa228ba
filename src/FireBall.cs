/*
 * A projectile that flies along direction at speed, hits a player, guard or ground according to
 * power, and is switched off instead of destroyed. Start schedules the first deactivation after
 * livingTime and repeats it every destroyTime. A hit either plays the Impact animation and
 * deactivates the ball after destroyTime, or deactivates it at once. Becoming visible starts its
 * AudioSource and can shake the camera, and becoming invisible stops the audio.
 */
using UnityEngine;

public class FireBall : MonoBehaviour
{
    public float speed;
    public float livingTime;
    public float damage;
    public float destroyTime;
    public float knockBack;

    [SerializeField]
    int power;
    [SerializeField]
    int shaking;
    [SerializeField]
    float _takeEnergy;

    public Vector2 direction;
    Rigidbody2D _rigidbody;

    SpriteRenderer _renderer;
    Animator _animator;

    private void Awake()
    {
        _renderer = GetComponent<SpriteRenderer>();
        _rigidbody = GetComponent<Rigidbody2D>();
        _animator = GetComponent<Animator>();
    }
    private void Start()
    {
        // Hit branches switch the collider off, and this switches it on. Start runs once per
        // object, so this happens only on its first activation.
        GetComponent<Collider2D>().enabled = true;
        InvokeRepeating ("Destroy", livingTime, destroyTime);
    }

    private void Update()
    {
        
    }

    private void FixedUpdate()
    {
        // Normalizing makes speed the magnitude: direction (3, 4) with speed 2 gives velocity
        // (1.2, 1.6), and a zero direction gives zero velocity.
        Vector2 velocity = direction.normalized * speed;
        _rigidbody.velocity = velocity;

        // Speed is set to zero after this step's velocity is already set, so the ball stops on the
        // next physics step while the FireBall3-tagged state plays.
        if (_animator.GetCurrentAnimatorStateInfo(0).IsTag("FireBall3"))
        {
            speed = 0;
        }
    }
     
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (gameObject.activeSelf)
        {
            // All player and guard hits require more than one Player-tagged object. power 0 deals
            // damage with knockback; power 1 with no knockback.
            if (collision.CompareTag("Player") && gameObject.activeSelf && power == 0 && GameObject.FindGameObjectsWithTag("Player").Length > 1)
            {
                FindObjectOfType<Player>().GetComponent<PlayerHealth>().AddDamage(damage, false);
                FindObjectOfType<Player>().GetComponent<Player>().KnockBack(knockBack, gameObject.transform.position);
                _animator.SetTrigger("Impact");
                GetComponent<Collider2D>().enabled = false;
                Invoke("Destroy", destroyTime);

            }
            // A branch that plays Impact turns the collider off and deactivates the object
            // destroyTime later, so the impact shows and hits nothing more; the other branches
            // deactivate it at once, and the activeSelf checks keep later branches from running.
            if (collision.CompareTag("Player") && gameObject.activeSelf && power == 1 && GameObject.FindGameObjectsWithTag("Player").Length > 1)
            {
                FindObjectOfType<Player>().GetComponent<PlayerHealth>().AddDamage(damage, false);
                gameObject.SetActive(false);
            }
            if (collision.CompareTag("Guard") && gameObject.activeSelf && power == 0 && GameObject.FindGameObjectsWithTag("Player").Length > 1)
            {
                // Guards hit with power 0 lose damage times 90 energy, so damage 2 takes 180.
                // Power 1 sends _takeEnergy instead.
                collision.SendMessageUpwards("TakeEnergy", damage*90);
                _animator.SetTrigger("Impact");
                // The knockback goes to a Player found in the scene, pushed away from the ball's
                // position, not to the guard collider that was hit.
                FindObjectOfType<Player>().GetComponent<Player>().KnockBack(knockBack, gameObject.transform.position);
                GetComponent<Collider2D>().enabled = false;
                Invoke("Destroy", destroyTime);
            }
            if (collision.CompareTag("Guard") && gameObject.activeSelf && power == 1 && GameObject.FindGameObjectsWithTag("Player").Length > 1)
            {
                collision.SendMessageUpwards("TakeEnergy", _takeEnergy);
                FindObjectOfType<Player>().GetComponent<Player>().KnockBack(knockBack, gameObject.transform.position);
                gameObject.SetActive(false);
            }
            // Ground hits apply for any power, including values other than 0 and 1, which pass
            // through players and guards.
            if (collision.CompareTag("Ground") && gameObject.activeSelf)
            {
                _animator.SetTrigger("Impact");
                GetComponent<Collider2D>().enabled = false;
                Invoke("Destroy", destroyTime);
            }
        }
    }
    /// <summary>
    /// Invoke and InvokeRepeating call this by name. It only deactivates the object, which stays in
    /// the scene.
    /// </summary>
    public void Destroy()
    {
        gameObject.SetActive(false);
    }

    private void OnBecameInvisible()
    {
        GetComponent<AudioSource>().Stop();
    }

    private void OnBecameVisible()
    {
        GetComponent<AudioSource>().Play();
        // Only shaking equal to 1 shakes the camera, and it does so every time the ball becomes
        // visible to a camera.
        if(shaking == 1)
        {
            CineMachineScript.Instance.CameraShake(0.5f, 1f);
        }
    }
}
