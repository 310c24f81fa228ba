/*
 * Animator state behaviour that clears the Hurt trigger and the EnRage, Walk, Attack and Wall
 * bools on entry, and resets the Death trigger on exit so a pending one is not used again.
 */
using UnityEngine;

public class DemonDeath : StateMachineBehaviour {
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
    
        animator.ResetTrigger("Hurt");
        animator.SetBool("EnRage", false);
        animator.SetBool("Walk", false);
        animator.SetBool("Attack", false);
        animator.SetBool("Wall", false);
    }

    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        
    }
    
    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        animator.ResetTrigger("Death");
    }
}
