/*
 * An animator state behaviour that, while active, turns the demon toward the Player-tagged object
 * each frame through DemonMove.LookAtPlayer, which also sets the Walk bool.
 */
using UnityEngine;

public class DemonStart : StateMachineBehaviour
{
    private Transform player;

    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (GameObject.FindGameObjectsWithTag("Player").Length > 0)
        {
            player = GameObject.FindGameObjectWithTag("Player").GetComponent<Transform>();
        }
    }


    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        animator.GetComponent<DemonMove>().LookAtPlayer(player.position);
    }



    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {



    }


}
