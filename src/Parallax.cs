/*
 * Moves a background layer by a fraction of the camera's movement every physics step to give
 * depth. When the camera gets a full texture width away horizontally, the layer jumps back near
 * the camera to tile endlessly; the same happens vertically only when _infiniteVertical is set.
 * Moving and DontMove switch this following on and off.
 */
using UnityEngine;

public class Parallax : MonoBehaviour
{
    /// <summary>
    /// Fraction of camera movement applied per axis: 0 keeps the layer fixed in the world, 1 moves
    /// it with the camera.
    /// </summary>
    [SerializeField] private Vector2 effectMultiplier;
    [SerializeField] private Vector2 limits;
    [SerializeField] private bool _infiniteHorizontal;
    [SerializeField] private bool _infiniteVertical;
    private bool _canMove;
    private Sprite _sprite;
    private Texture2D _texture;
    private Transform _cameraTransform;
    private Vector3 _lastCameraPosition;
    private float _textureUnitSizeX;
    private float _textureUnitSizeY;
    public GameObject cameraFollow;


    // Start is called before the first frame update
    void Start()
    {
        _cameraTransform = cameraFollow.transform;
        _lastCameraPosition = _cameraTransform.position;
        _sprite = GetComponent<SpriteRenderer>().sprite;
        _texture = _sprite.texture;
        // Size of one tile in world units: a 1024-pixel-wide texture at 100 pixels per unit gives
        // 10.24.
        _textureUnitSizeX = _texture.width / _sprite.pixelsPerUnit;
        _textureUnitSizeY = _texture.height / _sprite.pixelsPerUnit;
        _canMove = true;
    }

    void FixedUpdate()
    {
        if (_canMove == true)
        {
            Vector3 deltaMovement = _cameraTransform.position - _lastCameraPosition;
            // A camera step of 2 units on x with a multiplier of 0.5 moves the layer 1 unit.
            transform.position += new Vector3(deltaMovement.x * effectMultiplier.x, deltaMovement.y * effectMultiplier.y);
            // Storing the position after each step makes the next delta cover only the newest
            // movement.
            _lastCameraPosition = _cameraTransform.position;
            // Horizontal tiling is checked on every step, regardless of _infiniteHorizontal.
            if (Mathf.Abs(_cameraTransform.position.x - transform.position.x) >= _textureUnitSizeX)
            {
                // With camera x 25, layer x 14 and tile width 10.24, the gap 11 gives an offset of
                // 0.76, so the layer moves to x 25.76.
                float offSetPositionX = (_cameraTransform.position.x - transform.position.x) % _textureUnitSizeX;
                transform.position = new Vector3(_cameraTransform.position.x + offSetPositionX, transform.position.y);

            }

            // Vertical tiling uses the same remainder rule with the texture height.
            if (_infiniteVertical == true)
            {

                if (Mathf.Abs(_cameraTransform.position.y - transform.position.y) >= _textureUnitSizeY)
            {
                float offSetPositionY = (_cameraTransform.position.y - transform.position.y) % _textureUnitSizeY;
                transform.position = new Vector3(transform.position.x, _cameraTransform.position.y + offSetPositionY);

            }

            }

        }
    }

    /// <summary>
    /// Resumes following; the next step's delta covers all camera movement since the last stored
    /// position.
    /// </summary>
    public void Moving()
    {
        _canMove = true;
    }

    public void DontMove()
    {
        _canMove = false;
    }
}
