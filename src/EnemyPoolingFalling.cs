/*
 * Keeps a pool of falling enemies under this object and drops them above the player. When _power
 * is 0, Start creates amount inactive copies of prefab as children. After creatingTime seconds it
 * reactivates one every instantiateGap seconds, at the player's current x and at _heightPosition.
 * FallingRocks is a separate path that spawns eight unparented copies at fixed points, outside the
 * pool.
 */
using UnityEngine;

public class EnemyPoolingFalling : MonoBehaviour
{
    public GameObject prefab;
    public GameObject player;
    public int amount;
    public int instantiateGap;
    [SerializeField] private int _power;
    public float creatingTime;
    [SerializeField] private float _heightPosition;
    [SerializeField] private Transform point1;
    [SerializeField] private Transform point2;
    [SerializeField] private Transform point3;
    [SerializeField] private Transform point4;
    [SerializeField] private Transform point5;
    [SerializeField] private Transform point6;
    [SerializeField] private Transform point7;
    [SerializeField] private Transform point8;

    public bool randomPoint;
    private int random;

    private void Start()
    {
        if (_power == 0)
        {
            InitializePool();
            // Called by name, so renaming GetEnemyFromPool stops spawning; instantiateGap is an
            // int, so the interval is whole seconds.
            InvokeRepeating("GetEnemyFromPool", creatingTime, instantiateGap);
        }
    }
    void InitializePool()
    {
        // The pool is sized once here; spawning later reuses these children rather than creating
        // new ones.
        for (int i = 0; i < amount; i++)
        {
            AddEnemyToPool();

        }
    }

    void AddEnemyToPool()
    {
        if (_power == 0)
        {
            GameObject enemy = Instantiate(prefab, new Vector2(player.transform.position.x, _heightPosition), Quaternion.Euler(new Vector3(0, 0, 90)), gameObject.transform);
            enemy.SetActive(false);
        }

    }
    GameObject GetEnemyFromPool()
    {
        GameObject availableEnemy = null;

        // Takes the first inactive child in hierarchy order; a child becomes reusable only once it
        // is deactivated again.
        for (int i = 0; i < gameObject.transform.childCount; i++)
        {
            if (!gameObject.transform.GetChild(i).gameObject.activeSelf)
            {
                availableEnemy = gameObject.transform.GetChild(i).gameObject;
                break;

            }
        }

        // If every child is active, the last child is returned as is: it is already active, so the
        // block below neither moves nor reactivates it.
        if (availableEnemy == null && gameObject.transform.childCount > 0)
            availableEnemy = gameObject.transform.GetChild(gameObject.transform.childCount-1).gameObject;

        if (!availableEnemy.activeSelf)
        {
            availableEnemy.transform.position = new Vector2(player.transform.position.x, _heightPosition);
            availableEnemy.SetActive(true);
        }

        return availableEnemy;

    }
    public void FallingRocks()
    {
        // All eight points must be assigned, otherwise nothing is spawned.
        if (prefab != null && point1 != null && point2 != null && point3 !=null && point4 !=null && point5 !=null && point6 !=null &&point7 !=null && point8 !=null)
        {
            Instantiate(prefab, point1.position, Quaternion.identity);
            Instantiate(prefab, point2.position, Quaternion.identity);
            Instantiate(prefab, point3.position, Quaternion.identity);
            Instantiate(prefab, point4.position, Quaternion.identity);
            Instantiate(prefab, point5.position, Quaternion.identity);
            Instantiate(prefab, point6.position, Quaternion.identity);
            Instantiate(prefab, point7.position, Quaternion.identity);
            Instantiate(prefab, point8.position, Quaternion.identity);
        }
    }
    
}
