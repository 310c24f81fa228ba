/*
 * Runs during the bear's attack animator state. On entry it reads attackRange from BearAttack and
 * sets BearMove._isAttacking, which stops the bear's movement and wall flips. It clears the Attack
 * bool once the player moves out of range and on exit.
 */
using UnityEngine;

public class BearAttacking : StateMachineBehaviour
{
   
    private Transform _player;
    private Rigidbody2D _rigidBody;
    private float attackRange;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (GameObject.FindGameObjectsWithTag("Player").Length != 0)
        {
            _player = GameObject.FindGameObjectWithTag("Player").transform;
             
        }
        attackRange = animator.GetComponent<BearAttack>().attackRange;
        // _isAttacking zeroes velocity in BearMove.FixedUpdate and skips its flip check.
        animator.GetComponent<BearMove>()._isAttacking = true;
        _rigidBody = animator.GetComponent<Rigidbody2D>();
    }
    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // This uses the player cached on entry; with no Player-tagged object then, _player stays
        // null.
        if (Vector2.Distance(_player.position, _rigidBody.position) > attackRange)
        {
            animator.SetBool("Attack", false);
        }
        
    }
    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // Clearing the flag on exit lets BearMove walk and flip again.
        animator.GetComponent<BearMove>()._isAttacking = false;
        animator.SetBool("Attack", false);
    }
}
