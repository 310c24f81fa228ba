using UnityEngine;

/// <summary>
/// Lightning state: faces the player while Lightning places the boss beside the player after three
/// seconds.
/// </summary>
public class MBossLightningMagic : StateMachineBehaviour
{
    private int _count;

    private Transform _player;

    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        _count = animator.GetComponent<MBossMove>().magicCount;

        if (GameObject.FindGameObjectsWithTag("Player").Length != 0)
        {
            _player = GameObject.FindGameObjectWithTag("Player").transform;
        }
    }

    // OnStateUpdate is called on each Update frame between OnStateEnter and OnStateExit callbacks
    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        animator.GetComponent<MBossMove>().StartCoroutine("Lightning");
        animator.GetComponent<MBossMove>().LookAtPlayer(_player.position);
        
        animator.SetBool("Teleport", false);
    }

    // OnStateExit is called when a transition ends and the state machine finishes evaluating this state
    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
    }
}
