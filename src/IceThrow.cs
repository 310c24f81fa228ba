using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Serialization;
using Object = System.Object;

// This code is controlled by the builder logic of the player "MagicMaster"

public class IceThrow : MonoBehaviour
{
    public GameObject flamePrefab;
    public GameObject icePrefab;
    public GameObject tornadoPrefab;
    public GameObject explosionPrefab;
    public GameObject shooter;
    public GameObject magicEffect;
    public Transform _grounPoint;

    private Transform _firePoint;
    private int _magicSelector;

    // VARIABLES:

    // - flemePrefab is its flame prefab
    // - icePrefab is its ice prefab
    // - tornadoPrefab is its tornado prefab
    // - explosionPrefab is its explosion prefab
    // - shooter is the object where the magic are coming
    // - magicEffect is the visual idicator of its cast
    // - _grounPoint is the exact position where the visual indicator is showing up
    // - _firePoint is a second object where the magic will be instantiated
    // - _magicSelector is the wich magic the player will cast


    private void Awake()
       // catch the object from the hierarchy
    {
        // child object of the _MagicMaster
        _firePoint = transform.Find("FirePoint");
    }

    /// <summary>
    /// _selector picks the spell: 1 flame, 2 ice, 3 tornado, 4 explosion; any other value only
    /// spawns the indicator.
    /// </summary>
    public void Shoot(int _selector)
        // shoot method
    {
        // The indicator is parented to this object 0.25 above _grounPoint, and it is spawned even
        // when no spell branch runs.
        var indicator = Instantiate(magicEffect, new Vector2(_grounPoint.position.x, _grounPoint.position.y + 0.25f), Quaternion.identity, transform);

        // instantiate the visual indicator
        
        _magicSelector = _selector;

        // this sequence is too limit, we can elaborate a logic better than this
        
        if (flamePrefab != null && _firePoint != null && shooter != null && _selector == 1) 
            // flame magic
        {
            // The coroutine is started by name, so renaming MagicEffect silently stops it from
            // running.
            StartCoroutine("MagicEffect");
            // start the coroutine
            
            if (shooter.transform.localScale.x < 0)
            {
                Flame flameSh = Instantiate( flamePrefab, new Vector2(_firePoint.position.x + 0.45f, 
                _firePoint.position.y + 0.09f), Quaternion.identity).GetComponent<Flame>();

                // Flipping x to -1 mirrors the sprite to match the leftward direction.
                flameSh.GetComponent<Rigidbody2D>().transform.localScale = new Vector3(-1, 1, 1);
                flameSh.direction = Vector2.left;
            }
            else
            {
                Flame flameSh = Instantiate( flamePrefab, new Vector2(_firePoint.position.x - 0.45f, 
                    _firePoint.position.y + 0.09f), Quaternion.identity).GetComponent<Flame>();

                flameSh.GetComponent<Rigidbody2D>().transform.localScale = new Vector3(1, 1, 1);
                flameSh.direction = Vector2.right;
            }
        }
        
        if (icePrefab != null && _firePoint != null && shooter != null && _selector == 2) 
            // ice magic
        {
            StartCoroutine("MagicEffect");
            // start the coroutine
            
            if (shooter.transform.localScale.x < 0)
            {
                IceFlame iceSh = Instantiate( icePrefab, new Vector2(_firePoint.position.x + 0.25f, 
                _firePoint.position.y + 0.015f), Quaternion.identity).GetComponent<IceFlame>();

                iceSh.GetComponent<Rigidbody2D>().transform.localScale = new Vector3(-1, 1, 1);
                iceSh.direction = Vector2.left;
            }
            else if(shooter.transform.localScale.x > 0)
            {
                IceFlame iceSh = Instantiate( icePrefab, new Vector2(_firePoint.position.x - 0.25f, 
                _firePoint.position.y + 0.015f), Quaternion.identity).GetComponent<IceFlame>();

                iceSh.GetComponent<Rigidbody2D>().transform.localScale = new Vector3(1, 1, 1);
                iceSh.direction = Vector2.right;
            }
        }
        
        if (tornadoPrefab != null && _firePoint != null && shooter != null && _selector == 3) 
            // tornado magic
        {
            StartCoroutine("MagicEffect");
            // start the coroutine
            
            TornadoScript tornadoSh =  Instantiate( tornadoPrefab, new Vector2(_firePoint.position.x, 
            _firePoint.position.y - 0.18f), Quaternion.identity).GetComponent<TornadoScript>();
            
            if (shooter.transform.localScale.x < 0)
            {
                tornadoSh.direction = Vector2.left;
            }
            else if(shooter.transform.localScale.x > 0)
            {
                tornadoSh.direction = Vector2.right;
            }
            
            // no alternative shoot illustration
            // no gameObject destroy
        }
        
        if (explosionPrefab != null && _firePoint != null && shooter != null && _selector == 4) 
            // explosion magic
        {
            StartCoroutine("MagicEffect");
            // start the coroutine

            // no gameObject destroy
            
            if (shooter.transform.localScale.x < 0)
            {
                // Facing left spawns the explosion 0.08 to the left, facing right 0.1 to the
                // right; no direction is given to it.
                Flame explosionSh = Instantiate( explosionPrefab, new Vector2(_firePoint.position.x - 0.08f, 
                _firePoint.position.y), Quaternion.identity).GetComponent<Flame>();
            }
            else
            {
                Flame explosionSh = Instantiate( explosionPrefab, new Vector2(_firePoint.position.x + 0.1f, 
                    _firePoint.position.y), Quaternion.identity).GetComponent<Flame>();
            }
        }
    }

    IEnumerator MagicEffect()
        // this coroutine is being used by the magic visual effect
    {
        // Nothing runs after the wait, so this coroutine has no visible effect.
        yield return new WaitForSeconds(0.1f);
        // only a interval to finish other events

        // this is a petty coroutine
    }
}
