/*
 * When the boss leaves its hurt animation state, this makes the boss damageable again and drops
 * any Hurt trigger that was queued meanwhile.
 */
using UnityEngine;

public class BigKnightHurt : StateMachineBehaviour
{
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        
    }

    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        
    }

    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // Reaches BigKnightHealth through the animator's GameObject, so both components must sit
        // on the same object.
        animator.GetComponent<BigKnightHealth>().isInvulnerable = false;
        animator.ResetTrigger("Hurt");
    }
}
