/*
 * Acts as a soul pickup that sends _soulsExp to the player on trigger contact. Non-boss souls wait
 * until their animator leaves a "SoulReceiver" state, then play a capture trigger. Boss souls skip
 * the animator and also send "OrbesIcon" with _selector.
 */
using UnityEngine;

public class SoulAbsorb : MonoBehaviour
{
    public int _soulsExp;
    Animator _animator;
    bool _growing;
    [SerializeField]bool _isBoss;
    [SerializeField] int _selector;
    
    private void Awake()
    {
        if(_isBoss==false)
        _animator = GetComponent<Animator>();
    }
    private void Update()
    {

        // FindGameObjectsWithTag returns only active objects, so the soul is destroyed once the
        // player is deactivated.
        if (GameObject.FindGameObjectsWithTag("Player").Length < 1)
        {
            Destroy(gameObject);
        }        
    }
    private void OnTriggerStay2D(Collider2D collision)
    {
        if (_isBoss== false)
        {
            if (_animator.GetCurrentAnimatorStateInfo(0).IsTag("SoulReceiver"))
                _growing = true;
            else
                _growing = false;
        }        
        if (collision.CompareTag("Player") && _growing == false &&_isBoss==false)
        {
            // Turning the collider off stops repeat OnTriggerStay2D calls, so souls are awarded
            // once. The 0.75 s delay lets the capture play.
            gameObject.GetComponent<Collider2D>().enabled = false;
            collision.SendMessageUpwards("SoulCapturing");            
            collision.SendMessageUpwards("AddSouls", _soulsExp);
            gameObject.GetComponent<Animator>().SetTrigger("SoulCapture");
            Destroy(gameObject, 0.75f);
        }
        // For boss souls _growing is never set, so any stay by the Player collects.
        if (collision.CompareTag("Player") && _growing == false && _isBoss==true)
        {
            gameObject.GetComponent<Collider2D>().enabled = false;
            collision.SendMessageUpwards("SoulCapturing");            
            collision.SendMessageUpwards("AddSouls", _soulsExp);
            collision.SendMessageUpwards("OrbesIcon",_selector);
            Destroy(gameObject, 0.75f);
        }
    }
}
