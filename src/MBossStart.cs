using UnityEngine;

/// <summary>
/// Opening state: after a one-second idle, Teleport is set to begin the cycle.
/// </summary>
public class MBossStart : StateMachineBehaviour
{
    private Transform player;
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (GameObject.FindGameObjectsWithTag("Player").Length != 0)
        {
            player = GameObject.FindGameObjectWithTag("Player").transform;
        }
    }

    // OnStateUpdate is called on each Update frame between OnStateEnter and OnStateExit callbacks
    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // _idle keeps one IdleTime running at a time; IdleTime clears it when it sets Teleport.
        if (!animator.GetComponent<MBossMove>()._idle)
        {
            animator.GetComponent<MBossMove>()._idle = true;
            animator.GetComponent<MBossMove>().StartCoroutine("IdleTime");
        }
        animator.GetComponent<MBossMove>().LookAtPlayer(player.position);
    }

    // OnStateExit is called when a transition ends and the state machine finishes evaluating this state
    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
    }
}
