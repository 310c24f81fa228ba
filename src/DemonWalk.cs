using UnityEngine;

/// <summary>
/// Animator state that chases the player on x, and after hitting a wall walks back to the spawn
/// point before chasing again.
/// </summary>
public class DemonWalk : StateMachineBehaviour
{

    private Transform _player; // Referencia al transform del player
    private Rigidbody2D _rigidBody; // Referencia al rigidbody del enemigo
    private DemonMove _demonMove;
    private float localScaleX;
    private bool _isStop=false;
    public float speed;  // Velocidad del enemigo
    public float attackRange; // Distancia a la que el enemigo ataca
    private Vector2 returningPoint;
    


    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (GameObject.FindGameObjectsWithTag("Player").Length > 0)
        {
            _player = GameObject.FindGameObjectWithTag("Player").GetComponent<Transform>();
        }
        _rigidBody = animator.GetComponent<Rigidbody2D>();
        _demonMove = animator.GetComponent<DemonMove>();
        localScaleX = animator.GetComponent<Transform>().localScale.x;
        animator.ResetTrigger("Hurt");
        animator.ResetTrigger("Death");
        // Copied on entry, so changes to DemonMove._returningPoint during the state are not seen.
        returningPoint=_demonMove._returningPoint;

        
    }

    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // _isStop latches the return once a wall is seen, so it finishes even if the wall check
        // clears.
        if (_demonMove._isWall==false && _isStop==false)
        {
            _demonMove.LookAtPlayer(_player.position);

            Vector2 target = new Vector2(_player.position.x,  _rigidBody.position.y); // Esto hace que el enemigo solo persigue al player en el plano X. La Y sería cuando el target.y=_rigidBody.position.y;
            Vector2 newPosition = Vector2.MoveTowards(_rigidBody.position, target, speed * Time.fixedDeltaTime);
            _rigidBody.MovePosition(newPosition);
        }
        else if (_demonMove._isWall==true || _isStop==true)
        {
           _isStop=true;
            // Unlike the chase, the return also moves on y toward the spawn point.
            Vector2 target = returningPoint;
            _demonMove.LookAtPlayer(returningPoint);

            if (Vector2.Distance(target, _rigidBody.position) >0.3f ){

            Vector2 newPosition = Vector2.MoveTowards(_rigidBody.position, target, speed * Time.fixedDeltaTime);
            _rigidBody.MovePosition(newPosition);
            }
           // Within 0.3 units the return ends and walking stops.
           if (Vector2.Distance(target, _rigidBody.position) <=0.3f)
           {

            _demonMove.LookAtPlayer(_player.position);
            animator.SetBool("Walk", false);
            _isStop=false;
           }


        }
        // Runs in both branches, so the player in range always requests an attack.
        if (Vector2.Distance(_player.position, _rigidBody.position) <= attackRange)
        {
            _demonMove.LookAtPlayer(_player.position);
            animator.SetBool("Attack", true);
        }
    }


    // OnStateExit is called when a transition ends and the state machine is finished evaluating this state
    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        animator.SetBool("Walk", false);
    }
}
