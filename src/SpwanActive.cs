/*
 * The first time the player enters this trigger, spawnSpirits is activated. When power is exactly
 * 1 and no Player-tagged object remains, it is switched off and the trigger is re-armed.
 */
using UnityEngine;

public class SpwanActive : MonoBehaviour
{

    private bool _activeObject;

    [Header("Ojb Active and Power")]
    public GameObject spawnSpirits;
    public float power;

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // Any power value other than 1 leaves spawnSpirits active after the player is gone.
        if (power == 1 && GameObject.FindGameObjectsWithTag("Player").Length < 1)
        {
            _activeObject = false;
            spawnSpirits.SetActive(false);
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (gameObject.activeSelf && collision.CompareTag("Player") && !_activeObject)
        {
            _activeObject = true;

            spawnSpirits.SetActive(true);
        }
    }
}
