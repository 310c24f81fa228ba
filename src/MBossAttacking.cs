using UnityEngine;

/// <summary>
/// Animator state that runs the boss's melee phase; each frame it faces the player and requests the
/// Attacking coroutine on MBossMove.
/// </summary>
public class MBossAttacking : StateMachineBehaviour
{
    private int _count;

    private Transform _player;
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // Snapshot of the shared magic counter taken on entry; later changes on MBossMove are not
        // seen here.
        _count = animator.GetComponent<MBossMove>().magicCount;

        if (GameObject.FindGameObjectsWithTag("Player").Length > 0)
        {
            _player = GameObject.FindGameObjectWithTag("Player").transform;
        }
    }

    // OnStateUpdate is called on each Update frame between OnStateEnter and OnStateExit callbacks
    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        animator.GetComponent<MBossMove>().LookAtPlayer(_player.position);
        // Runs every frame, so a new Attacking coroutine starts per frame while this state is
        // active; each one clears Attack after three seconds.
        animator.GetComponent<MBossMove>().StartCoroutine("Attacking");
        animator.SetBool("Teleport", false);

    }

    // OnStateExit is called when a transition ends and the state machine finishes evaluating this state
    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
    }
}
