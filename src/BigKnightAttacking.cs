/*
 * Runs during the knight's attack animator state, clearing the Attack bool once the player is
 * farther than attackRange. Leaving the state clears Attack and the Hurt trigger.
 */
using UnityEngine;

public class BigKnightAttacking : StateMachineBehaviour
{
   
    private Transform _player;
    private Rigidbody2D _rigidBody;
    public float attackRange;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (GameObject.FindGameObjectsWithTag("Player").Length != 0)
        {
            _player = GameObject.FindGameObjectWithTag("Player").transform;
            // The rigidbody is cached only when a Player-tagged object exists on entry.
            _rigidBody = animator.GetComponent<Rigidbody2D>();
        }
        
    }
    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // Distance is measured in both axes from the knight's rigidbody.
        if (Vector2.Distance(_player.position, _rigidBody.position) > attackRange)
        {
            animator.SetBool("Attack", false);
        }
        
    }
    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        animator.SetBool("Attack", false);
        // Clearing Hurt on exit keeps a hit taken during the attack from replaying later.
        animator.ResetTrigger("Hurt");
    }
}
