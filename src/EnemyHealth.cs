/*
 * Tracks health for a basic enemy that flashes red on each hit while active. At zero it is
 * deactivated, with health and colour reset so the same object can be enabled again. Hits on an
 * inactive object are ignored.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemyHealth : MonoBehaviour
{
    public float totalHealth;

    private SpriteRenderer _renderer;
    private float health;
    private float _scaleHealth;

    private void Awake()
    {
        _renderer = GetComponent<SpriteRenderer>();
    }

    private void Start()
    {
        health = totalHealth;
    }

    public void AddDamage(float amount)
    {
        if(this.gameObject.activeSelf == true)
        {
            health -= amount;
            // The popup value is damage as a percentage of totalHealth, e.g. 10 damage out of 50
            // shows 20.
            _scaleHealth = (100 / totalHealth) * amount;
            DamagePopUp.Create(gameObject.transform.position, (int)_scaleHealth, 5, false);
            StartCoroutine("VisualFeedback");

            if (health <= 0f)
            {
                health = totalHealth;
                _renderer.color = Color.white;
                this.gameObject.SetActive(false);
            }
        }
    }

    IEnumerator VisualFeedback()
    {
        _renderer.color = Color.red;
        yield return new WaitForSeconds(0.1f);
        _renderer.color = Color.white;
    }
}
