/*
 * Animator state behaviour for the teleport state. On entry it caches the boss's components and
 * the player's transform. On each frame it faces the player and starts MBossMove's RandomPosition,
 * which performs the move.
 */
using UnityEngine;

public class MBossTeleport : StateMachineBehaviour
{
    private Transform _player;
    private Rigidbody2D _rigidBody;
    private MBossMove _mBossMove;

    private float localScaleX;
    private int _count;
    private bool _magic;
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (GameObject.FindGameObjectsWithTag("Player").Length != 0)
        {
            _player = GameObject.FindGameObjectWithTag("Player").transform;
        }

        _rigidBody = animator.GetComponent<Rigidbody2D>();
        _count = animator.GetComponent<MBossMove>().count;
        _mBossMove = animator.GetComponent<MBossMove>();

        localScaleX = animator.GetComponent<Transform>().localScale.x;
        _magic = animator.GetComponent<MBossMove>()._canMagic;

        // Any queued Hurt or Death trigger is dropped on entry, and FireMagic is cleared.
        animator.ResetTrigger("Hurt");
        animator.ResetTrigger("Death");

        animator.SetBool("FireMagic", false);
    }
    


    // OnStateUpdate is called on each Update frame between OnStateEnter and OnStateExit callbacks
    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        _mBossMove.LookAtPlayer(_player.position);

        // This runs on every frame of the state; RandomPosition clears Teleport when it finishes.
        animator.GetComponent<MBossMove>().StartCoroutine("RandomPosition");
    }

    // OnStateExit is called when a transition ends and the state machine finishes evaluating this state
    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
       animator.SetBool("Teleport", false);
    }
}
