/*
 * Drives a skeleton's walk animation state. Each frame it moves the body sideways toward the
 * player. Once the movement component reports a wall, or the walk has already been halted, it
 * walks back to a stored return point instead and ends the walk when it arrives. OnStateEnter
 * gathers the player, body and movement references, so OnStateUpdate depends on it having run
 * first. Apart from movement, being within attackRange of the player sets the Attack bool every
 * frame.
 */
using UnityEngine;

public class SkeletonWalk : StateMachineBehaviour
{
    private Transform _player;
    private Rigidbody2D _rigidBody;
    private SkeletonMove _skeletonMove;
    private float localScaleX;
    /// <summary>
    /// Keeps return-home mode on across frames, so the skeleton keeps heading back after the wall
    /// flag clears; only arriving clears it.
    /// </summary>
    private bool _isStop;
    private Vector2 returningPoint;

    [Header("Speed and attack range")]
    public float speed;
    public float attackRange;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (GameObject.FindGameObjectsWithTag("Player").Length != 0)
        {
            _player = GameObject.FindGameObjectWithTag("Player").transform;
        }

        _rigidBody = animator.GetComponent<Rigidbody2D>();

        _skeletonMove = animator.GetComponent<SkeletonMove>();

        localScaleX = animator.GetComponent<Transform>().localScale.x;

        animator.ResetTrigger("Hurt");
        animator.ResetTrigger("Death");

        // The return point is copied once per state entry, so later changes on the movement
        // component take effect only when the state is entered again.
        returningPoint = _skeletonMove._returningPoint;
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (!_skeletonMove._isWall && !_isStop)
        {
            _skeletonMove.LookAtPlayer(_player.position);

            // The target keeps the body's own y, so the chase is horizontal only.
            Vector2 target = new Vector2(_player.position.x, _rigidBody.position.y);
            // The step uses the larger of frame and fixed delta. For example, speed 2 with deltas
            // 0.016 and 0.02 moves 0.04 units per call, and MoveTowards never overshoots the
            // target.
            Vector2 newPos = Vector2.MoveTowards(_rigidBody.position, target, speed * Mathf.Max(Time.deltaTime, Time.fixedDeltaTime));

            _rigidBody.MovePosition(newPos);
        }
        else if (_skeletonMove._isWall || _isStop)
        {
            _isStop = true;

            Vector2 returningTarget = returningPoint;

            _skeletonMove.LookAtPlayer(returningPoint);

            // Anything within 0.3 units counts as arrived, so the body does not creep forever
            // toward the exact point.
            if (Vector2.Distance(returningTarget, _rigidBody.position) > 0.3f)
            {
                Vector2 newPos = Vector2.MoveTowards(_rigidBody.position, returningTarget, speed * Mathf.Max(Time.deltaTime, Time.fixedDeltaTime));

                _rigidBody.MovePosition(newPos);
            }

            // This is checked again after the move, so arriving this frame immediately clears
            // WalkSkeleton and the return latch.
            if (Vector2.Distance(returningTarget, _rigidBody.position) <= 0.3f)
            {
                _skeletonMove.LookAtPlayer(_player.position);

                animator.SetBool("WalkSkeleton", false);

                _isStop = false;
            }

        }

        // Runs after either branch, so the skeleton can switch to attacking even while it is
        // returning.
        if (Vector2.Distance(_player.position, _rigidBody.position) <= attackRange)
        {
            _skeletonMove.LookAtPlayer(_player.position);

            animator.SetBool("Attack", true);
        }
    }

    // OnStateExit is called when a transition ends and the state machine finishes evaluating this state
    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        animator.SetBool("WalkSkeleton", false);
    }
}
