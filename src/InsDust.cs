using UnityEngine;

/// <summary>
/// Spawns jump or landing particles at a chosen point.
/// </summary>
public class InsDust : MonoBehaviour
{
    public GameObject prefab;
    public Transform point;
    public float livingTime;
    public void Instant()
    {
        GameObject _particles = Instantiate(prefab, point.position, Quaternion.identity);//las particulas del salto o del aterrizaje se instancian en el lugar que el istoy funciona
        // With zero or negative livingTime the particles are never destroyed here.
        if (livingTime > 0)
        {
            Destroy(_particles, livingTime);//destruye las particulas
        }
    }
}
