/*
 * Keeps fireWall hidden until ActiveFire is called, then shows it and disables this trigger.
 * Whenever no Player-tagged object exists, it hides the wall again and re-enables the trigger.
 */
using UnityEngine;

public class WildFireActivate : MonoBehaviour
{
    Collider2D _collider;

    public GameObject fireWall;

    private void Awake()
    {
        _collider = GetComponent<Collider2D>();
    }

    private void Start()
    {
        fireWall.SetActive(false);
    }

    private void Update()
    {
        if (GameObject.FindGameObjectsWithTag("Player").Length < 1)
        {
            fireWall.SetActive(false);
            _collider.enabled = true;
        }
    }

    public void ActiveFire()
    {
        _collider.enabled = false;
        fireWall.SetActive(true);
    }

}
