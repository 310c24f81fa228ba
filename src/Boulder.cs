/*
 * Rolling hazard that damages the player, or drains guard energy, on contact and then plays an
 * impact animation and deactivates itself. A timed Destroy coroutine does the same after six
 * seconds. It hides itself when no player exists. Becoming visible starts its sound, a camera
 * shake and gamepad vibration, and leaving view stops the sound.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Boulder : MonoBehaviour
{
    public float livingTime;
    public float spawnTime;
    public float damage;

    [SerializeField] private float _takeEnergy;

    private Animator _animator;

    Collider2D _collider;

    // Start is called before the first frame update
    void Start()
    {
        _animator = gameObject.GetComponent<Animator>();
        _collider = gameObject.GetComponent<Collider2D>();
    }

    // Update is called once per frame
    void Update()
    {
        // With no Player-tagged object left, the boulder turns itself off.
        if ((GameObject.FindGameObjectsWithTag("Player")).Length < 1)
        {
            gameObject.SetActive(false);
        }

        // The lifetime timer is started from Update only while more than one Player-tagged object
        // exists.
        if ((GameObject.FindGameObjectsWithTag("Player")).Length > 1)
        {
            StartCoroutine("Destroy");
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if ((GameObject.FindGameObjectsWithTag("Player")).Length != 0)
        {
            if (collision.CompareTag("Player") && this.gameObject.activeSelf)
            {
                FindObjectOfType<Player>().GetComponent<PlayerHealth>().AddDamage(damage, false);
                StartCoroutine("Collide");
            }

            if (collision.CompareTag("Guard") && this.gameObject.activeSelf)
            {
                collision.SendMessageUpwards("TakeEnergy", _takeEnergy);
                StartCoroutine("Collide");
            }
        }
    }

    /// <summary>
    /// Stops the boulder and turns its collider off during the 0.6-second impact animation so it
    /// cannot hit again.
    /// </summary>
    public IEnumerator Collide()
    {
        gameObject.GetComponent<Rigidbody2D>().velocity = new Vector2(0, 0);

        _animator.SetTrigger("Impact");
        
        _collider.enabled = false;

        yield return new WaitForSeconds(0.6f);

        _animator.ResetTrigger("Impact");

        // The collider is turned back on before deactivation, so the object is ready to collide if
        // it is activated again.
        _collider.enabled = true;



        gameObject.SetActive(false);
    }

    /// <summary>
    /// Expires 5.4 + 0.6 = 6 seconds after it starts, playing the same impact animation first.
    /// </summary>
    public IEnumerator Destroy()
    {
        yield return new WaitForSeconds(5.4f);

        _animator.SetTrigger("Impact");

        yield return new WaitForSeconds(0.6f);

        _animator.ResetTrigger("Impact");

        _collider.enabled = true;

        gameObject.SetActive(false);
    }

    private void OnBecameInvisible()
    {
        GetComponent<AudioSource>().Stop();
    }

    /// <summary>
    /// Sound, camera shake and rumble begin only once the boulder enters the camera view.
    /// </summary>
    private void OnBecameVisible()
    {
        GetComponent<AudioSource>().Play();
        CineMachineScript.Instance.CameraShake(0.5f, 1f);
        Hinput.gamepad[0].Vibrate(0.5f, 0.5f, 1f);

    }

}
