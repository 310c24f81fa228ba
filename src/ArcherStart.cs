/*
 * Runs while the archer is in its starting animator state. Each frame it turns the archer toward
 * the player through ArcherMove, which also updates the Walk bool. Once the player is within
 * attackRange, it sets the Attack bool. Player, rigidbody and ArcherMove references are taken from
 * the first Player-tagged object.
 */
using UnityEngine;

public class ArcherStart : StateMachineBehaviour
{
    private Transform _player;
    private Rigidbody2D _rigidBody;
    private ArcherMove _archerMove;
    public float attackRange;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // References are cached only when a Player-tagged object exists; with none the update
        // does nothing until one appears, and caches them then.
        if (GameObject.FindGameObjectsWithTag("Player").Length != 0)
        {
            _player = GameObject.FindGameObjectWithTag("Player").transform;
            _rigidBody = animator.GetComponent<Rigidbody2D>();
            _archerMove = animator.GetComponent<ArcherMove>();
        }
    }
    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if(GameObject.FindGameObjectsWithTag("Player").Length != 0)
        {
            if (_player == null) OnStateEnter(animator, stateInfo, layerIndex);
            // Turning the archer here each frame also refreshes the Walk bool from range and
            // ground.
            animator.GetComponent<ArcherMove>().LookAtPlayer(_player.position);
            
            // The distance is measured in both axes from the rigidbody's position.
            if (Vector2.Distance(_player.position, _rigidBody.position) <= attackRange)
            {
                _archerMove.LookAtPlayer(_player.position);
                animator.SetBool("Attack", true);
            }
        }
    }
    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {

    }
}
