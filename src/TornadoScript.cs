/*
 * A short-lived tornado. It moves horizontally for 0.6 s and stands still for 5 s, then triggers
 * the Impact animation and turns its collider off 1.1 s later. Start also schedules its
 * destruction 6.6 s after Start runs.
 */
using System.Collections;
using UnityEngine;

public class TornadoScript : MonoBehaviour {
    #region Variables
    // Game object
    public GameObject dustParticle;
    public Vector2 direction;

    // Character's components
    private Animator _animator;
    private Rigidbody2D _rigidbody;
    private Collider2D _collider;
    #endregion

    #region Unity's methods    
    private void Awake() {
        _animator = GetComponent<Animator>();
        _rigidbody = GetComponent<Rigidbody2D>();
        _collider = GetComponent<Collider2D>();
    }

    private void Start() {
        Destroy(gameObject, 6.6f);
        StartCoroutine("TornadoLiving");
        _collider.enabled = true;
    }
    #endregion

    #region Public methods
    // Dust particle
    public void DustParticle() {
        // The dust spawns 0.5 units below the tornado as its child.
        if(dustParticle != null) {
            // Instance from particle
            Instantiate(dustParticle, new Vector2(gameObject.transform.position.x, gameObject.transform.position.y - 0.5f), Quaternion.identity, transform);
        }
    }
    #endregion

    #region Private methods
    // Crao de tornado
    private IEnumerator TornadoLiving() {
        // Only direction.x is used, so the tornado moves horizontally at that speed; for example,
        // -3 moves it left at 3 units per second.
        _rigidbody.velocity = new Vector2(direction.x, 0);
        yield return new WaitForSeconds(0.6f);
        _rigidbody.velocity = new Vector2(0, 0);
        yield return new WaitForSeconds(5f);
        _animator.SetTrigger("Impact");
        yield return new WaitForSeconds(1.1f);
        _collider.enabled = false;
    }
    #endregion
}
