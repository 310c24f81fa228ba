/*
 * A short-lived blast that damages whatever enters its trigger and removes its own GameObject
 * 1.823 seconds after Start.
 */
using UnityEngine;

public class Explosion : MonoBehaviour
{
    AudioSource _audio;
    Collider2D _collider;

    [SerializeField]
    float _damage;

    private void Awake()
    {
        _collider = GetComponent<Collider2D>();
        _audio = GetComponent<AudioSource>();
    }

    private void Start()
    {
        Destroy(gameObject, 1.823f);
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player") && GameObject.FindGameObjectsWithTag("Player").Length > 1)
        {
            // Turning the collider off ends all further triggers, so a player hit is counted once
            // and no enemy entering later is hit.
            _collider.enabled = false;
            FindObjectOfType<Player>().GetComponent<PlayerHealth>().AddDamage(_damage, false);
        }
        if (collision.CompareTag("Enemy"))
        {
            collision.SendMessageUpwards("AddDamage", _damage);
        }
    }

}
