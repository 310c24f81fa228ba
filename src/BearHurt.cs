/*
 * Keeps the bear's BearHealth invulnerable every frame of the hurt state; leaving the state clears
 * the flag and the Hurt trigger, so the bear can be hit again.
 */
using UnityEngine;

public class BearHurt : StateMachineBehaviour
{



    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {

    }
    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        animator.GetComponent<BearHealth>().isInvulnerable = true;
    }
    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        animator.GetComponent<BearHealth>().isInvulnerable = false;
        animator.ResetTrigger("Hurt");
    }
}
