/*
 * Drives the vampire's walk while the animator stays in this state, using VampireMove's stored
 * spawn point and teleportPoint offset. Endpoint flags, set within 0.3 units of the spawn or of
 * the left endpoint, decide which way it heads while the player is within rangeOfView. The
 * _isTeleport latches keep it moving after the player leaves that range. Two checks each frame
 * clear the Teleport animator flag once it strays far enough or the player gets away.
 */
using UnityEngine;

/// <summary>
/// Shuttles the vampire horizontally around its spawn point (returningPoint) while the player is
/// near, stepping at speed per second at any frame rate (at least one physics step a frame,
/// since MovePosition lands at the next one).
/// </summary>
public class VampireWalk : StateMachineBehaviour
{
    Transform _player;
    Rigidbody2D _rigidBody;
    VampireMove _vampireMove;

    public float speed;
    public float attackRange;

    float localScaleX;
    bool _isStop;
    bool _isTeleportLeft;
    bool _isTeleportRight;

    bool leftPoint;
    bool rightPoint;

    private Vector2 returningPoint;
    private Vector2 teleportPoint;

    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (GameObject.FindGameObjectsWithTag("Player").Length != 0)
        {
            _player = GameObject.FindGameObjectWithTag("Player").transform;
        }
        // Only _isStop is reset on entry. The endpoint flags and the latches keep their values
        // from the previous visit.
        _isStop = false;
        _rigidBody = animator.GetComponent<Rigidbody2D>();
        _vampireMove = animator.GetComponent<VampireMove>();
        localScaleX = animator.GetComponent<Transform>().localScale.x;

        // Clearing these triggers on entry keeps a Hurt or Death set before the walk began from
        // firing later.
        animator.ResetTrigger("Hurt");
        animator.ResetTrigger("Death");

        returningPoint = _vampireMove._returningPoint;
        // This is the left endpoint: spawn x 10 with teleportPoint 3 gives (7, spawn y).
        teleportPoint = new Vector2(returningPoint.x - animator.GetComponent<VampireMove>().teleportPoint, returningPoint.y);
    }

    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // With no player on entry, the first one to appear is cached; until then nothing moves.
        if (_player == null)
        {
            if (GameObject.FindGameObjectsWithTag("Player").Length == 0) return;
            _player = GameObject.FindGameObjectWithTag("Player").transform;
        }
        // While VampireMove sees a wall toward the player, or _isStop is set, the vampire does not
        // walk, but the Teleport checks below still run.
        if (!_vampireMove._isWall && !_isStop)
        {
            if (Vector2.Distance(returningPoint, _rigidBody.position) <= 0.3f)
            {
                leftPoint = true;
                rightPoint = false;
            }

            if (Vector2.Distance(teleportPoint, _rigidBody.position) <= 0.3f)
            {
                rightPoint = true;
                leftPoint = false;
            }

            if ((Vector2.Distance(_rigidBody.position, _player.position) < animator.GetComponent<VampireMove>().rangeOfView && leftPoint) || _isTeleportLeft)
            {   
                _vampireMove.LookAtPlayer(_player.position);

                // The target keeps the current y, so only x changes. Speed 5 with a 0.02 s frame
                // moves at most 0.1 units per call, and MoveTowards never overshoots.
                Vector2 target = new Vector2(returningPoint.x - animator.GetComponent<VampireMove>().teleportPoint, _rigidBody.position.y);
                Vector2 newPosition = Vector2.MoveTowards(_rigidBody.position, target, speed * Mathf.Max(Time.deltaTime, Time.fixedDeltaTime));
                _rigidBody.MovePosition(newPosition);
                _isTeleportLeft = true;
                // This clears _isTeleportRight before the next block tests it, so after a left
                // move the right block runs only when both rightPoint and the range test hold.
                _isTeleportRight = false;
            }

            if ((Vector2.Distance(_rigidBody.position, _player.position) < animator.GetComponent<VampireMove>().rangeOfView && rightPoint) || _isTeleportRight)
            {
                _vampireMove.LookAtPlayer(_player.position);

                // The right target lies teleportPoint beyond the spawn, so with spawn 10 and
                // offset 3 the walk heads from 7 toward 13.
                Vector2 target = new Vector2(returningPoint.x + animator.GetComponent<VampireMove>().teleportPoint, _rigidBody.position.y);
                Vector2 newPosition = Vector2.MoveTowards(_rigidBody.position, target, speed * Mathf.Max(Time.deltaTime, Time.fixedDeltaTime));
                _rigidBody.MovePosition(newPosition);
                _isTeleportRight = true;
                _isTeleportLeft = false;
            }
        }

        // Reaching a point teleportPoint away from the spawn on either side, or the player being
        // twice rangeOfView away, clears Teleport and the left latch.
        if (Vector2.Distance(_rigidBody.position, returningPoint) >= animator.GetComponent<VampireMove>().teleportPoint ||
          Vector2.Distance(_rigidBody.position, _player.position) >= 2 * animator.GetComponent<VampireMove>().rangeOfView)
        {
            _vampireMove.LookAtPlayer(_player.position);
            animator.SetBool("Teleport", false);
            _isTeleportLeft = false;
        }

        // The right latch clears only at a distance of exactly zero from the spawn, or when the
        // player is twice rangeOfView away.
        if (Vector2.Distance(_rigidBody.position, returningPoint) <= 0f ||
          Vector2.Distance(_rigidBody.position, _player.position) >= 2 * animator.GetComponent<VampireMove>().rangeOfView)
        {
            _vampireMove.LookAtPlayer(_player.position);
            animator.SetBool("Teleport", false);
            _isTeleportRight = false;
        }
    }


    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        animator.SetBool("Teleport", false);
    }
}
