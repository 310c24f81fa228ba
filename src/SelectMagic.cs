/*
 * Holds three magic values given as a Vector3 to MagicSelect: x is shield, y is fire and z is
 * cure.
 */
using UnityEngine;

public class SelectMagic : MonoBehaviour
{    
    AudioSource _audioSource;
    public float magicShield, magicFire, magicCure;
    public AudioClip audioSelectMagic;    
    private void Awake()
    {
        _audioSource = GetComponent<AudioSource>();
    }
    void Start()
    {        

    }
    void Update()
    {        
        
    }
    public void MagicSelect(Vector3 amount)
    {
        magicShield = amount.x;
        magicFire = amount.y;
        magicCure = amount.z;
    }
}
