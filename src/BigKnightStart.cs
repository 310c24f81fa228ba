/*
 * Behaviour for the boss's starting animator state. It looks up the player when the state begins
 * and calls LookAtPlayer every frame, so the boss keeps facing the player and sets Walk once the
 * player comes within view.
 */
using UnityEngine;

public class BigKnightStart : StateMachineBehaviour
{
    Transform player;
    
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // The lookup runs only on entry, so a player that appears later is not picked up while
        // this state lasts.
        if ((GameObject.FindGameObjectsWithTag("Player")).Length != 0)
        {
            player = GameObject.FindGameObjectWithTag("Player").transform;
        }

    }

    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // Walk, set inside LookAtPlayer, is what lets the animator leave this state.
        animator.GetComponent<BigKnightMove>().LookAtPlayer(player.position);
    }

    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        
    }
}
