using UnityEngine;

/// <summary>
/// Leaving the hurt state ends invulnerability whenever it exits, independent of the 0.6 s blink in
/// VampireHealth.
/// </summary>
public class VampireHurt : StateMachineBehaviour
{
    // OnStateEnter is called when a transition starts and the state machine starts to evaluate this state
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
        animator.GetComponent<VampireHealth>().isInvulnerable = false;
        // Clears Hurt so a leftover trigger cannot send the vampire straight back into this state.
        animator.ResetTrigger("Hurt");
    }
}
