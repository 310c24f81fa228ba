/*
 * Keeps the DemonHealth on the animator's object invulnerable for as long as this state runs,
 * setting isInvulnerable on entry and clearing it on exit.
 */
using UnityEngine;

public class DemonEnrage : StateMachineBehaviour {
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
       animator.GetComponent<DemonHealth>().isInvulnerable = true;
    }

    
    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        
    }

    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        
        animator.GetComponent<DemonHealth>().isInvulnerable = false;
    }
}
