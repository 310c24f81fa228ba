using UnityEngine;

/// <summary>
/// Death state that keeps stale triggers and flags from pulling the vampire out of death.
/// </summary>
public class VampireDeath : StateMachineBehaviour
{
    // OnStateEnter is called when a transition starts and the state machine starts to evaluate this state
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // Drops a pending Hurt so it cannot interrupt the death animation.
        animator.ResetTrigger("Hurt");
    }

    // OnStateUpdate is called on each Update frame between OnStateEnter and OnStateExit callbacks
    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {

    }

    // OnStateExit is called when a transition ends and the state machine finishes evaluating this state
    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // Clears Death, Walk and Attack on exit so none starts a transition afterwards.
        animator.ResetTrigger("Death");
        animator.SetBool("Walk", false);
        animator.SetBool("Attack", false);
    }
}
