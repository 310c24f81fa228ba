/*
 * Animator state behaviour that does nothing on entry or update; when its state is left, it clears
 * the Stop bool and resets the Death trigger.
 */
using UnityEngine;

public class DeathPlayer : StateMachineBehaviour {
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        
    }

    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        
    }

    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        animator.SetBool("Stop", false);
        animator.ResetTrigger("Death");
    }
}
