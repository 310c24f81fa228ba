using UnityEngine;

/// <summary>
/// Enrage state: faces the player and, one second after each request, sets Enrage2 on MBossMove.
/// </summary>
public class MBossEnrage : StateMachineBehaviour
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
        // _player is only assigned when a Player-tagged object existed on entry, so with no player
        // this line throws every frame.
        animator.GetComponent<MBossMove>().LookAtPlayer(_player.position);
        animator.GetComponent<MBossMove>().StartCoroutine("IdleEnrage");
        animator.SetBool("Teleport", false);
    }

    // OnStateExit is called when a transition ends and the state machine finishes evaluating this state
    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // Clears every action flag on leaving enrage so no earlier action replays once the enraged
        // cycle begins.
        animator.SetBool("Attack", false);
        animator.SetBool("FireMagic", false);
        animator.SetBool("LightningMagic", false);
    }
}
