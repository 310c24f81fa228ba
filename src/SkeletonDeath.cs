/*
 * Animator behaviour that, on leaving the death state, clears the Hurt and Death triggers and the
 * Walk and Attack bools, so the next state starts without pending transitions.
 */
using UnityEngine;

public class SkeletonDeath : StateMachineBehaviour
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
