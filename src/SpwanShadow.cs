/*
 * When the player enters and no spawned instance exists, this trigger damages the player directly,
 * possibly with a critical hit. It also spawns the prefab as a child at spawnPoint, shows
 * lightEffect for two seconds and disables its own collider. The collider comes back through
 * Respawner, or on any frame with no Player or with a CheckPoint count of 0 or 2. _damage is
 * scaled only for a critical hit, then restored from _initialDamage.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SpwanShadow : MonoBehaviour
{
    [Header("Prefab Ojbect, SpawnPoint and Amount")]
    public Transform spawnPoint;
    public GameObject prefab;
    public GameObject lightEffect;
    public int amount;

    [Header("Respawn Relative")]
    public bool respawn;

    public bool _isHitCritical;

    // Damage Variables
    [SerializeField]
    private float _damage;

    [SerializeField]
    private float _criticalHit;

    [SerializeField]
    private float _criticalAttackRange;

    private GameObject enemy;
    private float _initialDamage;
    private int count;

    private bool _isActive = false;

    // Start is called before the first frame update
    void Start()
    {
        count = 1;
        _isActive = false;
        respawn = false;
        // The base damage is captured once, so each trigger starts from the Inspector value.
        _initialDamage = _damage;
    }

    // Update is called once per frame
    void Update()
    {
        if (GameObject.FindGameObjectsWithTag("Player").Length < 1 || GameObject.FindGameObjectsWithTag("CheckPoint").Length == 0 || GameObject.FindGameObjectsWithTag("CheckPoint").Length == 2)
        {
            gameObject.GetComponent<Collider2D>().enabled = true;
        }
    }

    public void CanSpawn()
    {
        _isActive = false;
    }

    public void Respawner()
    {
        gameObject.GetComponent<Collider2D>().enabled = true;
        Debug.Log("Collider " + gameObject.GetComponent<Collider2D>().enabled);
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player") && gameObject.activeSelf && gameObject != null && enemy == null)
        {
            _isHitCritical = false;

            _damage *= 1;

            // Random.Range with ints returns 0 to 99, so _criticalAttackRange works as a percent
            // chance. For example, 25 gives a 25% chance, and a _criticalHit of 1.5 turns 10
            // damage into 15.
            if (Random.Range(0, 100) < _criticalAttackRange)
            {
                _damage *= _criticalHit;

                _isHitCritical = true;
            }

            _isActive = true;

            FindObjectOfType<Player>().GetComponent<PlayerHealth>().AddDamage(_damage, _isHitCritical);
            enemy = Instantiate(prefab, new Vector2(spawnPoint.position.x, spawnPoint.position.y), Quaternion.identity, transform);
            enemy.SetActive(true);

            StartCoroutine("Lighting");

            // With the collider off, the trigger cannot fire again until something re-enables it.
            gameObject.GetComponent<Collider2D>().enabled = false;
            respawn = false;

            // Restoring here stops critical multipliers from compounding across hits.
            _damage = _initialDamage;
        }
    }

    private IEnumerator Lighting()
    {
        lightEffect.SetActive(true);

        yield return new WaitForSeconds(2f);

        lightEffect.SetActive(false);
    }
}
