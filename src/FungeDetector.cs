/*
 * Damages the player during each physics step of overlap with this trigger, calling
 * PlayerHealth.AddDamage and knocking the player back from this object's position. A Guard-tagged
 * collider instead receives TakeEnergy with _takeEnergy plus the same knockback. Tagged enemies
 * get damage / damage, which is 1 for nonzero damage. Its audio plays only while visible.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FungeDetector : MonoBehaviour
{
    public float damage;
    public float knockBack;
    private Player player;
    private PlayerHealth health;
    [SerializeField] private float _takeEnergy;
    private AudioSource _audioSource;
    void Awake()
    {
        _audioSource = GetComponent<AudioSource>();
        // Both lookups happen once, so a Player and a PlayerHealth must already exist when this
        // object wakes.
        player = FindObjectOfType<Player>();
        health = FindObjectOfType<PlayerHealth>();
    }
    IEnumerator Damage()
    {
        GetComponent<Collider2D>().enabled = false;
        yield return new WaitForSeconds(1f);
        GetComponent<Collider2D>().enabled = true;
    }
    void OnTriggerStay2D(Collider2D collision)
    {
        // Only the player and guard hits are skipped while the player is dying; the enemy check
        // below runs either way.
        if (player.GetIsDying() == false)
        {
            if (collision.CompareTag("Player") && gameObject.activeSelf == true)
            {
                health.AddDamage(damage, false);
                player.KnockBack(knockBack, gameObject.transform.position);
            }
            if (collision.CompareTag("Guard") && gameObject.activeSelf == true)
            {
                collision.SendMessageUpwards("TakeEnergy", _takeEnergy);
                player.KnockBack(knockBack, gameObject.transform.position);
            }
        }
        if (collision.CompareTag("Enemy") && gameObject.activeSelf == true)
        {
            collision.SendMessageUpwards("AddDamage", damage / damage);
        }
    }
    private void OnBecameVisible()
    {
        _audioSource.Play();
    }
    private void OnBecameInvisible()
    {
        _audioSource.Stop();
    }
}
