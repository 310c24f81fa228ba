/*
 * Behaviour for the boss's walk state. Each frame it either chases the player horizontally, or,
 * once BigKnightMove reports a wall, walks back to the spawn point until it is within 0.3 units
 * and turns Walk off. Whichever branch ran, it then sets Attack when the player is within
 * attackRange. The Rigidbody2D, BigKnightMove and return point are fetched on entry, so
 * OnStateEnter must run before updates.
 */
using UnityEngine;

public class BigKnightWalk : StateMachineBehaviour
{
    Transform _player;

    Rigidbody2D _rigidBody;
    BigKnightMove _bigKnightMove;

    float localScaleX;
    public float speed;
    public float attackRange;

    /// <summary>
    /// Once set, this keeps the boss retreating even after the wall check clears; only reaching the
    /// return point resets it.
    /// </summary>
    bool _isStop = false;
    Vector2 returningPoint;

    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if ((GameObject.FindGameObjectsWithTag("Player")).Length != 0)
        {
            _player = GameObject.FindGameObjectWithTag("Player").transform;
        }

        _rigidBody = animator.GetComponent<Rigidbody2D>();

        _bigKnightMove = animator.GetComponent<BigKnightMove>();

        localScaleX = animator.GetComponent<Transform>().localScale.x;

        // Clearing these on entry stops Hurt or Death triggers fired before the walk began from
        // immediately pulling the boss out of it.
        animator.ResetTrigger("Hurt");
        animator.ResetTrigger("Death");

        returningPoint = _bigKnightMove._returningPoint;
    }

    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // With no player on entry, the first one to appear is cached; until then nothing moves.
        if (_player == null)
        {
            if ((GameObject.FindGameObjectsWithTag("Player")).Length == 0) return;
            _player = GameObject.FindGameObjectWithTag("Player").transform;
        }
        // The target keeps the boss's own y, so the chase only moves it along x.
        if (_bigKnightMove._isWall == false && _isStop == false)
        {
            _bigKnightMove.LookAtPlayer(_player.position);
            Vector2 target = new Vector2(_player.position.x, _rigidBody.position.y);
            // Steps by the frame's time, at least one physics step since MovePosition lands at the
            // next one, so the speed per second holds at any frame rate. Example: speed 5 with a
            // 0.02 s step moves 0.1 units.
            Vector2 newPost = Vector2.MoveTowards(_rigidBody.position, target, speed * Mathf.Max(Time.deltaTime, Time.fixedDeltaTime));
            _rigidBody.MovePosition(newPost);
        }
        else if (_bigKnightMove._isWall == true || _isStop == true)
        {
            _isStop = true;

            Vector2 point = returningPoint;

            _bigKnightMove.LookAtPlayer(returningPoint);

            // Example: return point (0,0) and boss at (0.5,0) give a distance of 0.5 > 0.3, so it
            // steps closer. At (0.2,0) it stops, sets Walk false and ends the retreat.
            if (Vector2.Distance(point, _rigidBody.position) > 0.3f)
            {
                Vector2 newPost = Vector2.MoveTowards(_rigidBody.position, point, speed * Mathf.Max(Time.deltaTime, Time.fixedDeltaTime));
                _rigidBody.MovePosition(newPost);
            }

            if (Vector2.Distance(point, _rigidBody.position) <= 0.3f)
            {
                _bigKnightMove.LookAtPlayer(_player.position);
                animator.SetBool("Walk", false);
                _isStop = false;
            } 
        }

        // Uses the full 2D distance and runs after either branch, so Attack can be set even
        // mid-retreat.
        if (Vector2.Distance(_player.position, _rigidBody.position) <= attackRange)
        {
            _bigKnightMove.LookAtPlayer(_player.position);
            animator.SetBool("Attack", true);
        }
    }

    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // Guarantees Walk is off whenever the state is left, whatever caused the exit.
        animator.SetBool("Walk", false);
    }
}
