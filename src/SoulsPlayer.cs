/*
 * Acts as the soul the player drops and recovers. Each frame it copies _soulsLose from the
 * player's CatchSouls, and it destroys itself when more than one "SoulPlayer"-tagged object
 * exists.
 */
using UnityEngine;

public class SoulsPlayer : MonoBehaviour
{
    public int _soulsExp;
    public GameObject player;
    Animator _animator;
    bool _growing;
    private void Awake()
    {
        _animator = GetComponent<Animator>();
    }
    void Update()
    {
        if (GameObject.FindGameObjectsWithTag("SoulPlayer").Length > 1)
        {
            Destroy(gameObject);
        }
        _soulsExp = player.GetComponent<CatchSouls>()._soulsLose;
    }
    private void OnTriggerStay2D(Collider2D collision)
    {
        // The soul cannot be collected while a "SoulReceiver"-tagged state plays.
        if (_animator.GetCurrentAnimatorStateInfo(0).IsTag("SoulReceiver"))        
            _growing = true;        
        else        
            _growing = false;        
        
        if (collision.CompareTag("Player") && _growing == false)
        {
            // The collider is disabled first, so the souls and sound code 6 are sent only once
            // before the delayed destroy.
            gameObject.GetComponent<Collider2D>().enabled = false;
            collision.SendMessageUpwards("SoundDamage", 6);
            gameObject.GetComponent<Animator>().SetTrigger("SoulCapture");            
            collision.SendMessageUpwards("AddSouls", _soulsExp);
            Destroy(gameObject,0.75f);
        }
    }
}
