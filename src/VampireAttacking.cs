using UnityEngine;

/// <summary>
/// Attack state that clears Attack once the player moves beyond attackRange, and again on leaving
/// the state.
/// </summary>
public class VampireAttacking : StateMachineBehaviour
{
    private Transform _player;
    private Rigidbody2D _rigidBody;

    public float attackRange;

    // OnStateEnter is called when a transition starts and the state machine starts to evaluate this state
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // Requires an object tagged Player when the state starts.
        _player = GameObject.FindGameObjectWithTag("Player").transform;

        _rigidBody = animator.GetComponent<Rigidbody2D>();
    }

    // OnStateUpdate is called on each Update frame between OnStateEnter and OnStateExit callbacks
    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // Distance is in world units between the player's transform and the vampire's rigidbody.
        if (Vector2.Distance(_player.position, _rigidBody.position) > attackRange)
        {
            animator.SetBool("Attack", false);
        }
    }

    // OnStateExit is called when a transition ends and the state machine finishes evaluating this state
    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        animator.SetBool("Attack", false);
    }
}
