using UnityEngine;

/// <summary>
/// Animator state that moves the demon back toward _returningPoint on x, attacking if the player
/// comes in range.
/// </summary>
public class DemonReturnig : StateMachineBehaviour
{

    private Transform _player; // Referencia al transform del jugador
    private Rigidbody2D _rigidBody; // Referencia al rigidbody del enemigo
    private DemonMove _demonMove;
    public float speed;  // Velocidad del enemigo
    public float attackRange; // Distancia a la que el enemigo persigue y ataca
    public Vector2 _returningPoint;


    /// <summary>
    /// If no object is tagged "Player", _player stays null and OnStateUpdate throws.
    /// </summary>
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (GameObject.FindGameObjectsWithTag("Player").Length > 0)
        {
            _player = GameObject.FindGameObjectWithTag("Player").GetComponent<Transform>();
        }
        _rigidBody = animator.GetComponent<Rigidbody2D>();
        _demonMove = animator.GetComponent<DemonMove>();
        _returningPoint = _demonMove._returningPoint;

    }


    // OnStateUpdate is called on each Update frame between OnStateEnter and OnStateExit callback
    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {

        // Keeps the current y so the return is horizontal only.
        Vector2 target = new Vector2(_returningPoint.x, _rigidBody.position.y);
        Vector2 newPosition = Vector2.MoveTowards(_rigidBody.position, target, speed * Mathf.Max(Time.deltaTime, Time.fixedDeltaTime));
        _rigidBody.MovePosition(newPosition);
        Debug.Log("Posición inicial " + _returningPoint);

        if (Vector2.Distance(_player.position, _rigidBody.position) <= attackRange)
        {
            _demonMove.LookAtPlayer(_player.position);
            animator.SetBool("Attack", true);
        }
        // Within 0.3 units of home, clears "Wall" to leave this state.
        if (Vector2.Distance(_returningPoint, _rigidBody.position) <= 0.3)
        {
            _demonMove.LookAtPlayer(_player.position);
            animator.SetBool("Wall", false);
        }
    }


    // OnStateExit is called when a transition ends and the state machine is finished evaluating this state
    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        animator.SetBool("Wall", false);
    }

}
