/*
 * An animator state behaviour that keeps the vampire facing the player and sets the Attack flag
 * once the player is within attackRange.
 */
using UnityEngine;

public class VampireStart : StateMachineBehaviour
{
    Transform _player;
    Rigidbody2D _rigidBody;
    VampireMove _vampireMove;
    public float attackRange;

    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // With no Player-tagged object, _player keeps its previous value, which may be null.
        if (GameObject.FindGameObjectsWithTag("Player").Length != 0)
        {
            _player = GameObject.FindGameObjectWithTag("Player").transform;
        }
        _rigidBody = animator.GetComponent<Rigidbody2D>();
        _vampireMove = animator.GetComponent<VampireMove>();
    }

    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // The tag check repeats every frame; with no player on enter, the first one to appear is
        // cached here.
        if (GameObject.FindGameObjectsWithTag("Player").Length != 0)
        {
            if (_player == null) OnStateEnter(animator, stateInfo, layerIndex);
            animator.GetComponent<VampireMove>().LookAtPlayer(_player.position);
            // Distance is measured from the rigidbody position: with attackRange 1.5, a player 1.2
            // away sets Attack. This behaviour never clears it.
            if (Vector2.Distance(_player.position, _rigidBody.position) <= attackRange)
            {
                _vampireMove.LookAtPlayer(_player.position);
                animator.SetBool("Attack", true);
            }

        }
    }

    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
    }
}
