/*
 * A trigger zone spawns one prefab enemy as a child at spawnPoint while the player stands inside
 * it. _canRespawn gates the next spawn. It is cleared on spawn and on every frame the spawned
 * instance exists. It is set again by CanSpawn, by a CheckPoint tag count of 0 or 2, or 5.5
 * seconds after the player starts dying. _selector picks the rotation: 0 or 2 spawn upright, 1
 * spawns rotated by _angle about z, and any other value spawns nothing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Spwan : MonoBehaviour
{
    [Header("Prefab Ojbect, SpawnPoint and Amount")]
    public Transform spawnPoint;
    public GameObject prefab;
    public int amount;

    [SerializeField]
    private int _selector;

    [SerializeField]
    private float _angle;

    [Header("Respawn Relative")]
    public bool respawn;

    private GameObject enemy;
    private int count;

    private bool _isActive = false;
    private bool _canRespawn;
    private bool _respawning;
    private bool _playerDeath;

    private Player player;
    private PlayerHealth health;

    private void Awake()
    {
        player = FindObjectOfType<Player>();
        health = FindObjectOfType<PlayerHealth>();
    }

    private void Start()
    {
        count = 1;
        _isActive = false;
        _canRespawn = true;
    }

    private void Update()
    {
        // Runs before the checkpoint check below, so a CheckPoint count of 0 or 2 still reopens
        // the gate in the same frame. Spawning also requires enemy to be null.
        if (enemy != null)
        {
            _canRespawn = false;
        }

        if (player.GetIsDying())
        {
            // A coroutine starts on every frame that GetIsDying reports true, and each one opens
            // the gate 5.5 seconds later.
            StartCoroutine("PlayerIsDeath");
        }

        if (GameObject.FindGameObjectsWithTag("CheckPoint").Length == 2 || GameObject.FindGameObjectsWithTag("CheckPoint").Length == 0)
        {
            _canRespawn = true;
        }
    }

    private void InitializePool()
    {

    }

    public void CanSpawn()
    {
        _canRespawn = true;
    }

    public void DontRespawn()
    {
        _canRespawn = false;
    }

    public void Respawner()
    {
        gameObject.GetComponent<Collider2D>().enabled = true;
    }

    private void OnTriggerStay2D(Collider2D collision)
    {
        // Unity treats a destroyed object as null, so enemy == null holds both before the first
        // spawn and after the instance dies.
        if (collision.CompareTag("Player") && prefab != null && enemy == null && _canRespawn && !_playerDeath)
        {
            _canRespawn = false;

            if(_selector == 0 || _selector == 2)
            {
                _isActive = true;
                // Parenting to this transform means the enemy moves and is destroyed together with
                // the spawner.
                enemy = Instantiate(prefab, new Vector2(spawnPoint.position.x, spawnPoint.position.y), Quaternion.identity, transform);
                enemy.SetActive(true);
            }

            if(_selector == 1)
            {
                _isActive = true;
                enemy = Instantiate(prefab, new Vector2(spawnPoint.position.x, spawnPoint.position.y), Quaternion.Euler(0, 0, _angle), transform);
                enemy.SetActive(true);
            }

        }
    }

    private IEnumerator PlayerIsDeath()
    {
        yield return new WaitForSeconds(5.5f);

        _canRespawn = true;
    }
}
