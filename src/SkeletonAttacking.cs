/*
 * Animator behaviour for the attack state. It caches the player and body on entry, and drops the
 * Attack bool once the player is farther than attackRange or whenever the state exits.
 */
using UnityEngine;

public class SkeletonAttacking : StateMachineBehaviour
{
    private Transform _player;
    private Rigidbody2D _rigidBody;
    public float attackRange;

    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // Looks up the player only when a Player-tagged object exists. Otherwise _player keeps its
        // previous value.
        if (GameObject.FindGameObjectsWithTag("Player").Length!=0)
        {
            _player = GameObject.FindGameObjectWithTag("Player").transform;
        }

        _rigidBody = animator.GetComponent<Rigidbody2D>();
    }

    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
       

        if (Vector2.Distance(_player.position, _rigidBody.position) > attackRange)
        {
            animator.SetBool("Attack", false);
        }
    }

    
    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        animator.SetBool("Attack", false);
    }
}
