/*
 * Half a second after Start, instantiates the enemy prefab at spawnPoint as a child of this object
 * and leaves it inactive.
 */
using UnityEngine;

public class Spawner : MonoBehaviour
{
    public GameObject enemy;
    public Transform spawnPoint;
    private bool _canSpawn;
    [SerializeField] private float _selector, _angle;
    void Start()
    {
        _canSpawn = false;
        Invoke("AddEnemy", 0.5f);
    }

    void Update()
    {
       
    }


    private void AddEnemy()
    {
        // Only the x and y of the spawn point are used, so the copy sits at z 0.
        GameObject knight = Instantiate(enemy, new Vector2(spawnPoint.position.x, spawnPoint.position.y), Quaternion.identity, this.transform);
        knight.SetActive(false);
    }
    private void OnTriggerEnter2D(Collider2D collision) 
    {
        
    }
    
}
