using UnityEngine;

/// <summary>
/// Moves in local space, so the object's rotation and scale turn and stretch the path.
/// </summary>
public class Bullet : MonoBehaviour
{
    public float speed;
    public Vector2 direction;

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // Normalizing means only the angle of direction counts; a zero vector never moves.
        Vector2 forward = (direction.normalized * speed) * Time.deltaTime;
        transform.Translate(forward);
    }
}
