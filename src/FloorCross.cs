using UnityEngine;

/// <summary>
/// A floor that can be crossed from below and dropped through by holding down.
/// </summary>
public class FloorCross : MonoBehaviour
{
    #region Variables
    public Transform pointDown;
    public Transform pointUp;



    private Collider2D _collider;



    private float _verticalInput;
    private bool _canCrossUp;
    private bool _canCrossDown;
    private Player player;
    #endregion



    #region Methods


    private void Awake()
    {
        _collider = GetComponent<Collider2D>();
        player = FindObjectOfType<Player>();
    }
    private void Start()
    {
        _canCrossUp = false;
        _canCrossDown = false;
        _collider.enabled = true;
    }
    void Update()
    {
        // Gets the vertical input of the player to make custom controls
        if(GameObject.FindGameObjectsWithTag("Player").Length > 1)
        {
            _verticalInput = player.GetVerticalInput();
        }




            
        if (_verticalInput >= 0)
        {
            _canCrossUp = true;
            _canCrossDown = false;
        }
        else if (_verticalInput < 0)
        {

            _canCrossUp = false;
            _canCrossDown = true;
        }


        // When the player is below then lose its collider and when the player its on top turns the platform solid to walk
        if (player.GetPlayerPosition().y < gameObject.transform.position.y || _canCrossDown == true)
        {

            _collider.enabled = false;
        }
        else if (player.GetPlayerPosition().y >= pointUp.position.y)
        {

            _collider.enabled = true;
        }
    }
    #endregion
}
