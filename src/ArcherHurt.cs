using UnityEngine;

/// <summary>
/// Keeps the archer invulnerable for as long as the hurt animation state runs, on top of the timed
/// window in ArcherHealth.
/// </summary>
public class ArcherHurt : StateMachineBehaviour
{
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {

    }
    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        animator.GetComponent<ArcherHealth>().isInvulnerable = true;
    }
    /// <summary>
    /// Clearing the trigger here stops a hit queued during the animation from replaying it right
    /// away.
    /// </summary>
    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        animator.GetComponent<ArcherHealth>().isInvulnerable = false;
        animator.ResetTrigger("Hurt");
    }
}
