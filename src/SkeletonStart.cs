/*
 * Animator behaviour for the skeleton's starting state. On entry it caches the Player-tagged
 * transform, and on each update it passes that position to SkeletonMove.LookAtPlayer, which
 * handles facing and the walk decision.
 */
using UnityEngine;

public class SkeletonStart : StateMachineBehaviour
{
    private Transform player;
    
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (GameObject.FindGameObjectsWithTag("Player").Length!=0)
        {
            player = GameObject.FindGameObjectWithTag("Player").transform;
        }
        
    }

    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        animator.GetComponent<SkeletonMove>().LookAtPlayer(player.position);
        
    }

    
    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        
    }
}
