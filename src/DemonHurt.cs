using UnityEngine;

/// <summary>
/// Animator state behaviour for the hurt state.
/// </summary>
public class DemonHurt : StateMachineBehaviour
{
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
    }


    // OnStateUpdate is called on each Update frame between OnStateEnter and OnStateExit callbacks
    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {


    }

    // OnStateExit is called when a transition ends and the state machine finishes evaluating this state
    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // Leaving the hurt state restores vulnerability and drops any queued "Attack" trigger.
        animator.GetComponent<DemonHealth>().isInvulnerable = false;
        animator.ResetTrigger("Attack");
    }
}
