/*
 * Makes dust for the player standing on this surface. While the player touches it in an Idle,
 * Attack, AttackStrong or OnGuard animator state, Player.DustWalk is called once at first contact
 * and again through delayed DustPlayer coroutines.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SandDust : MonoBehaviour
{
    private bool _isIdle;
    private bool _isPlayer;
    private bool _firstDust;

    private void Start()
    {
        _isPlayer = false;
    }

    private void Update()
    {
        if(_isPlayer)
        {
            if (FindObjectOfType<Player>().GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsTag("Idle") || FindObjectOfType<Player>().GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsTag("Attack") || FindObjectOfType<Player>().GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsTag("AttackStrong") || FindObjectOfType<Player>().GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsTag("OnGuard"))
            {
                _isIdle = true;
            }
            else 
            {
                _isIdle = false;
            }
        }
    }

    private void OnCollisionStay2D(Collision2D collision)
    {
        // Any collider in contact sets _isPlayer, which turns on the per-frame animator check in
        // Update.
        _isPlayer = true;
        if(collision.gameObject.CompareTag("Player") && _isIdle)
        {
            // A new DustPlayer starts on every physics step of contact, and each one calls
            // DustWalk after 0.5 s; leaving stops all of them by name.
            StartCoroutine("DustPlayer");

            if(!_firstDust)
            {
                _firstDust = true;
                FindObjectOfType<Player>().DustWalk();
            }
        }
    }

    private void OnCollisionExit2D(Collision2D collision)
    {
        if(collision.gameObject.CompareTag("Player"))
        {
            _isPlayer = false;
            _firstDust = false;
            StopCoroutine("DustPlayer");
        }        
    }

    IEnumerator DustPlayer()
    {
        yield return new WaitForSeconds(.5f);
        FindObjectOfType<Player>().DustWalk();
    }
}
