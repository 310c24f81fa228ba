/*
 * Animator state behaviour that, on entry, caches the first Player-tagged transform if one exists
 * and the animator's Rigidbody2D, and on exit clears the Attack bool.
 */
using UnityEngine;

public class DemonAttacking : StateMachineBehaviour {
    Transform _player;
    Rigidbody2D _rigidBody;
    public float attackRange;

    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {

        // When no Player-tagged object exists, _player keeps its previous value.
        if(GameObject.FindGameObjectsWithTag("Player").Length != 0) {
            _player = GameObject.FindGameObjectWithTag("Player").transform;
        }
        
        _rigidBody = animator.GetComponent<Rigidbody2D>();
    }
    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {

    }

    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        animator.SetBool("Attack", false);
    }
}
