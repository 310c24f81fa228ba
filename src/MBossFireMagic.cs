using UnityEngine;

/// <summary>
/// Fire magic state: faces the player and asks MBossMove to end the cast, since FireBall clears
/// FireMagic after three seconds.
/// </summary>
public class MBossFireMagic : StateMachineBehaviour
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
        // Started once per frame, so several FireBall coroutines overlap; the first to finish
        // clears FireMagic.
        animator.GetComponent<MBossMove>().StartCoroutine("FireBall");
        animator.SetBool("Teleport", false);
    }

    // OnStateExit is called when a transition ends and the state machine finishes evaluating this state
    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
    }
}
