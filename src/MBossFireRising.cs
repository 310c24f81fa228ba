using UnityEngine;

/// <summary>
/// Enraged opener: after half a second FireRising swaps its flag for Attack and LightningMagic
/// together.
/// </summary>
public class MBossFireRising : StateMachineBehaviour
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
        animator.GetComponent<MBossMove>().LookAtPlayer(_player.position);
        animator.GetComponent<MBossMove>().StartCoroutine("FireRising");

        animator.SetBool("Teleport", false);
    }

    // OnStateExit is called when a transition ends and the state machine finishes evaluating this state
    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // Cleared on exit as well, in case the state is left before the coroutine has reset it.
        animator.SetBool("FireRising", false);
    }
}
