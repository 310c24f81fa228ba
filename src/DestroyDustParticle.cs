/*
 * Destroys the object _time seconds after Start. When dust is set, it also pins the object each
 * frame to its Start position, so a moving parent cannot carry it along.
 */
using UnityEngine;

public class DestroyDustParticle : MonoBehaviour {
    [SerializeField] private float _time;
    [SerializeField] private Vector2 _startPosition;
    [SerializeField] private bool dust;

    private void Start() {
        Destroy(gameObject, _time);

        _startPosition = new Vector2(gameObject.transform.position.x, gameObject.transform.position.y);
    }

    private void Update() {
        // Dust
        if(dust) {
            gameObject.transform.position = _startPosition;
        }
    }
}
