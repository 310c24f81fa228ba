using UnityEngine;

/// <summary>
/// Animator state behaviour that clears the isAttacking flag when the attached state ends.
/// </summary>
public class PlayerAttacking : StateMachineBehaviour
{
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
    }
    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // Without this reset the flag would stay true and the attack state would be re-entered.
        animator.SetBool("isAttacking", false);
    }
}
