/*
 * Tracks whether the player is guarding by reading the animator's "OnGuard" tag each LateUpdate.
 * On a physics collision, while guarding and active, it sorts the other object by its SmallBullet,
 * BigBullet or Enemy tag.
 */
using UnityEngine;

public class PlayerDefend : MonoBehaviour
{
    bool _onGuard;
    Animator _animator;
    AudioSource _audioSource;
    public GameObject particle;

    private void Awake()
    {
        _animator = GetComponent<Animator>();
        _audioSource = GetComponent<AudioSource>();
    }
    /// <summary>
    /// Read in LateUpdate, so the flag reflects the animator state evaluated this frame.
    /// </summary>
    private void LateUpdate()
    {
        if (_animator.GetCurrentAnimatorStateInfo(0).IsTag("OnGuard"))
            _onGuard = true;
        else
            _onGuard = false;
    }
    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (_onGuard == true && gameObject.activeSelf == true)
        {
            if (collision.gameObject.CompareTag("SmallBullet"))
            {               
               
            }
            if (collision.gameObject.CompareTag("BigBullet"))
            {
               
            }
            if (collision.gameObject.CompareTag("Enemy"))
            {               
                
            }
        }
    }        
}
