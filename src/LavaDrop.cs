using UnityEngine;

/// <summary>
/// Drops lava at a point on a fixed interval, starting after invokeTime seconds.
/// </summary>
public class LavaDrop : MonoBehaviour
{
    public GameObject drop;
    public GameObject point;
    public float loopingTime;
    public float invokeTime;
    [SerializeField] private int power; //selector para indicar si realizeara la accion de impact o no

    private void Awake()
    {
        
    }
    private void Start()
    {
        InvokeRepeating("LavaDropping", invokeTime, loopingTime);
    }
    public void LavaDropping() //metodo que intancia un asset de gota de lava, con un tiempo de duracion 
    {
        // The drop is parented to this object, so it is removed together with it.
        GameObject aux = Instantiate(drop, new Vector2(point.transform.position.x, point.transform.position.y), Quaternion.identity, transform);
        aux.SetActive(true);
        // Only power 1 plays the impact animation; any other value just drops lava.
        if (power == 1)
        {
            GetComponent<Animator>().SetTrigger("Impact");
        }
    }
}
