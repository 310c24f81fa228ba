/*
 * Runs during the bear's walk animator state. On entry it caches the player, rigidbody and
 * BearMove, clears the Hurt and Death triggers, and reads speed and attackRange. Each frame it
 * sets the Attack bool once the player is within range; leaving the state clears Walk.
 */
using UnityEngine;

public class BearWalk : StateMachineBehaviour
{
    private Transform _player;
    private Rigidbody2D _rigidBody;
    private BearMove _bearMove;
    private float speed, attackRange;
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (GameObject.FindGameObjectsWithTag("Player").Length != 0)
        {
            _player = GameObject.FindGameObjectWithTag("Player").transform;
        }
        _rigidBody = animator.GetComponent<Rigidbody2D>();
        _bearMove = animator.GetComponent<BearMove>();
        animator.ResetTrigger("Hurt");
        animator.ResetTrigger("Death");
        // Range is read from BearAttack on entry, so changes made while walking apply next entry.
        speed = animator.GetComponent<BearMove>().speed;
        attackRange = animator.GetComponent<BearAttack>().attackRange;
    }
    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if(GameObject.FindGameObjectsWithTag("Player").Length != 0)
        {
            // This uses the player cached on entry, even if another Player-tagged object exists
            // now.
            if (Vector2.Distance(_player.position, _rigidBody.position) <= attackRange)
            {
                animator.SetBool("Attack", true);
            }
        }
    }

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        animator.SetBool("Walk", false);
    }
}
