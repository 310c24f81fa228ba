/*
 * Destroys bullets that enter its trigger and tells boxes to take damage through DamageBox;
 * NoMagic and UseMagic only set a mana value.
 */
using UnityEngine;

public class MagicShield : MonoBehaviour
{
    public GameObject magicShield;
    public float energyWaste;
    public float damage;
    
    private bool _noMagic;
    private float mana;

    // Start is called before the first frame update
    void Start()
    {
        mana = 1; 
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void NoMagic()
    {
        mana = 0;
    }

    public void UseMagic()
    {
        mana = 1;
    }
    
    private void OnTriggerEnter2D(Collider2D collision)
    {
        // Because && binds tighter than ||, a SmallBullet is removed only while magicShield is
        // active, and a BigBullet only while this object is active.
        if (magicShield.activeSelf == true && collision.CompareTag("SmallBullet") ||
            collision.CompareTag("BigBullet") && gameObject.activeSelf == true) 
        {
            Destroy(collision.gameObject);
        }

        if (collision.CompareTag("Box") && gameObject.activeSelf == true)
        {
            collision.SendMessageUpwards("DamageBox");
        }
    }

    public void Diseabler()
    {
        magicShield.SetActive(false);
    }
}
