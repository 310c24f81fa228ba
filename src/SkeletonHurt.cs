/*
 * Animator behaviour that, on leaving the hurt state, makes the skeleton damageable again through
 * SkeletonHealth.isInvulnerable and clears any queued Hurt trigger.
 */
using UnityEngine;

public class SkeletonHurt : StateMachineBehaviour
{
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        
    }

    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        
    }

    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        animator.GetComponent<SkeletonHealth>().isInvulnerable = false;
        animator.ResetTrigger("Hurt");
    }
}
