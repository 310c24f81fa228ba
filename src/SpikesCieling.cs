/*
 * A ceiling spike hangs without gravity until Fall switches gravity on and plays the fall clip.
 * While it is falling, the first collision with a matching tag applies that tag's effect, stops
 * the fall, schedules destruction after _destroyTime and plays the impact clip. _isFalling gates
 * every collision branch, so a drop applies only one hit, and contacts before Fall or after
 * landing do nothing. SoundDemon picks the clip by code: 1 for fall, 2 for impact, and any other
 * code plays nothing.
 */
using UnityEngine;

public class SpikesCieling : MonoBehaviour
{
    private bool _isFalling;
    private AudioSource _audioSource;

    [Header("Damage Variables")]
    public float damage;
    public float knockBack;

    [SerializeField]
    private float _takeEnergy;
    [SerializeField]
    private float _destroyTime;

    [Header("Audio Source")]
    public AudioClip audioFall;
    public AudioClip audioImpact;

    private void Awake()
    {
        _audioSource = GetComponent<AudioSource>();
    }
    void Start()
    {
        _isFalling = false;
    }

    // Update is called once per frame
    void Update()
    {
        // The spike removes itself once no Player-tagged object exists.
        if (GameObject.FindGameObjectsWithTag("Player").Length < 1)
        {
            Destroy(gameObject);
        }
    }

    public void Fall()
    {
        // Gravity scale 1 starts the drop.
        GetComponent<Rigidbody2D>().gravityScale = 1;

        _isFalling = true;

        SoundDemon(1);
    }

    public void SoundDemon(int code)
    {
        if (code == 1)
        {
            _audioSource.clip = audioFall;
            _audioSource.Play();
        }

        if (code == 2)
        {
            _audioSource.clip = audioImpact;
            _audioSource.Play();
        }
    }

    /// <summary>
    /// A player hit deals non-critical damage through PlayerHealth and knocks the player away from
    /// the spike's position.
    /// </summary>
    private void OnCollisionEnter2D(Collision2D collision)
    {
        // Player, Enemy and Guard hits count only while a Player exists. Ground is checked outside
        // this block.
        if (GameObject.FindGameObjectsWithTag("Player").Length != 0)
        {
            if (collision.gameObject.CompareTag("Player") && gameObject.activeSelf && _isFalling)
            {
                FindObjectOfType<Player>().GetComponent<PlayerHealth>().AddDamage(damage, false);
                FindObjectOfType<Player>().GetComponent<Player>().KnockBack(knockBack, gameObject.transform.position);

                // The branches are separate ifs, so clearing the flag here also blocks the later
                // branches in the same call.
                _isFalling = false;

                GetComponent<Rigidbody2D>().gravityScale = 0;

                Destroy(gameObject, _destroyTime);

                SoundDemon(2);
            }

            if (collision.gameObject.CompareTag("Enemy") && gameObject.activeSelf && _isFalling)
            {
                // Sends AddDamage to receivers on the hit object and its parents.
                collision.gameObject.SendMessageUpwards("AddDamage", damage);

                _isFalling = false;

                GetComponent<Rigidbody2D>().gravityScale = 0;

                Destroy(gameObject, _destroyTime);

                SoundDemon(2);
            }
            // A guard takes no health damage. The player is knocked back and the guard loses
            // _takeEnergy.
            if (collision.gameObject.CompareTag("Guard") && gameObject.activeSelf && _isFalling)
            {
                FindObjectOfType<Player>().GetComponent<Player>().KnockBack(knockBack, gameObject.transform.position);
                collision.gameObject.SendMessageUpwards("TakeEnergy", _takeEnergy);

                _isFalling = false;

                GetComponent<Rigidbody2D>().gravityScale = 0;

                Destroy(gameObject, _destroyTime);

                SoundDemon(2);

            }
        }

        // Ground ends the fall without dealing damage.
        if (collision.gameObject.CompareTag("Ground") && gameObject.activeSelf && _isFalling)
        {
            _isFalling = false;

            GetComponent<Rigidbody2D>().gravityScale = 0;

            Destroy(gameObject, _destroyTime);

            SoundDemon(2);
        }
    }

    /// <summary>
    /// Stops any playing clip when the spike is no longer seen by any camera.
    /// </summary>
    private void OnBecameInvisible()
    {
        _audioSource.Stop();
    }
}
