/*
 * Spawns a flame at the child named FirePoint and aims it by the shooter's facing. A negative x
 * scale sends the flame left with a mirrored transform; any other scale sends it right. Shoot does
 * nothing if the prefab, the fire point or the shooter is missing.
 */
using UnityEngine;

public class ThrowFlame : MonoBehaviour {
    #region Variables
    public GameObject flamePrefab;
    public GameObject shooter;
    private Transform _firePoint;
    #endregion

    #region Unity's methods
    private void Awake() {
        // Find with a plain name searches only direct children, so FirePoint has to be one.
        _firePoint = transform.Find("FirePoint");
    }
    #endregion

    #region Public methods
    // Generate flame
    public void Shoot() {
        // Conditional
        if(flamePrefab != null && _firePoint != null && shooter != null) {
            // Instance of GameObject
            var flameObject = Instantiate(flamePrefab, _firePoint.position, Quaternion.identity);
            // Get component
            Flame flame = flameObject.GetComponent<Flame>();

            // Direction - right or left
            if(shooter.transform.localScale.x < 0) {
                flame.GetComponent<Rigidbody2D>().transform.localScale = new Vector3(-1, 1, 1);
                flame.direction = Vector2.left;
            } else {
                flame.GetComponent<Rigidbody2D>().transform.localScale = new Vector3(1, 1, 1);
                flame.direction = Vector2.right;
            }
        }
    }
    #endregion
}
