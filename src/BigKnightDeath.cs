/*
 * Animator state behaviour for the boss's death state. On exit it clears the Hurt and Death
 * triggers and turns Walk and Attack off, so no request queued during death fires afterwards.
 */
using UnityEngine;

public class BigKnightDeath : StateMachineBehaviour
{
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        
    }

    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        
    }

    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        animator.ResetTrigger("Hurt");
        animator.ResetTrigger("Death");

        animator.SetBool("Walk", false);
        animator.SetBool("Attack", false);
    }
}
