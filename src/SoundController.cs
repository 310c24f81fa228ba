/*
 * Switches music through PauseGame.SoundMaster while the player is inside this trigger: _selector2
 * on entering, _selector1 on leaving. The _playing flag makes each switch happen once per stay
 * rather than on every physics step.
 */
using UnityEngine;

public class SoundController : MonoBehaviour
{
    [SerializeField] private int _selector1;
    [SerializeField] private int _selector2;
    private bool _playing;
    void Start()
    {
        _playing = false;
    }
    private void OnTriggerStay2D(Collider2D collision)
    {
        if(collision.CompareTag("Player") && !_playing)
        {
            _playing = true;
            FindObjectOfType<PauseGame>().SoundMaster(_selector2);
         }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.CompareTag("Player") && _playing)
        {
            _playing = false;
            FindObjectOfType<PauseGame>().SoundMaster(_selector1);
        }
    }
}
