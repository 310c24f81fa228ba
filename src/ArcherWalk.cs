/*
 * Moves the archer during its walk animator state. It chases the player horizontally until
 * ArcherMove reports a wall on the ray toward the player. It then walks back to the spawn point
 * and stops walking within 0.3 units of it. In every frame that has a player, coming within
 * attackRange sets the Attack bool.
 */
using UnityEngine;

public class ArcherWalk : StateMachineBehaviour
{
    private Transform _player;
    private Rigidbody2D _rigidBody;
    private ArcherMove _archerMove;
    public float speed;
    public float attackRange;
    private float localScaleX;
    private bool _isStop;
    private Vector2 returningPoint;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (GameObject.FindGameObjectsWithTag("Player").Length != 0)
        {
            _player = GameObject.FindGameObjectWithTag("Player").transform;
        }
        _rigidBody = animator.GetComponent<Rigidbody2D>();
        _archerMove = animator.GetComponent<ArcherMove>();
        localScaleX = animator.GetComponent<Transform>().localScale.x;

        animator.ResetTrigger("Hurt");
        animator.ResetTrigger("Death");
        // The spawn point comes from ArcherMove, so ArcherMove.Start must run before this state is
        // entered.
        returningPoint = _archerMove._returningPoint;
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // With no player on entry, the first one to appear is cached; until then nothing moves.
        if (_player == null)
        {
            if (GameObject.FindGameObjectsWithTag("Player").Length == 0) return;
            _player = GameObject.FindGameObjectWithTag("Player").transform;
        }
        // Chasing runs only with no wall ahead and no return in progress.
        if (!_archerMove._isWall && !_isStop)
        {
            _archerMove.LookAtPlayer(_player.position);
            // The target keeps the archer's own y, so the chase is purely horizontal.
            Vector2 target = new Vector2(_player.position.x, _rigidBody.position.y);
            // Step size is the frame's time, at least one physics step since MovePosition lands at
            // the next one, so speed is per second at any frame rate.
            Vector2 newPosition = Vector2.MoveTowards(_rigidBody.position, target, speed * Mathf.Max(Time.deltaTime, Time.fixedDeltaTime));
            _rigidBody.MovePosition(newPosition);
        }
        else if (_archerMove._isWall || _isStop)
        {
            // _isStop holds the return even after the wall test clears, until the archer reaches
            // the spawn point.
            _isStop = true;
            Vector2 target = returningPoint;
            _archerMove.LookAtPlayer(returningPoint);

            // Example: 1 unit from the spawn point keeps it moving; at 0.3 units or less it stops
            // moving.
            if (Vector2.Distance(target, _rigidBody.position) > 0.3f)
            {
                Vector2 newPosition = Vector2.MoveTowards(_rigidBody.position, target, speed * Mathf.Max(Time.deltaTime, Time.fixedDeltaTime));
                _rigidBody.MovePosition(newPosition);
            }
            if(Vector2.Distance(target, _rigidBody.position) <= 0.3f)
            {
                // On arrival it faces the player again, drops Walk and clears _isStop, so a later
                // frame can chase again.
                _archerMove.LookAtPlayer(_player.position);
                animator.SetBool("Walk", false);
                _isStop = false;
            }
        }
        // This check runs after either branch, so attack can start while chasing or while
        // returning.
        if (Vector2.Distance(_player.position, _rigidBody.position) <= attackRange)
        {
            _archerMove.LookAtPlayer(_player.position);
            animator.SetBool("Attack", true);
        }
    }

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
       // Leaving the state always clears Walk.
       animator.SetBool("Walk", false);
    }
}
