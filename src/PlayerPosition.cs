/*
 * Moves the player to the last checkpoint held by the "GM"-tagged GameMaster, 0.15 units higher,
 * and resets the sprite tint to white when Death is called.
 */
using UnityEngine;

public class PlayerPosition : MonoBehaviour
{
    GameMaster gm;
    SpriteRenderer _renderer;

    private void Awake()
    {
        _renderer = GetComponent<SpriteRenderer>();
    }
    private void Start()
    {
        gm = GameObject.FindGameObjectWithTag("GM").GetComponent<GameMaster>();
        transform.position = gameObject.GetComponent<Transform>().position;
    }
    public void Death()
    {
        transform.position = new Vector2(gm.lastCheckpointPos.x, gm.lastCheckpointPos.y + 0.15f);
        _renderer.color = Color.white;
    }
}
