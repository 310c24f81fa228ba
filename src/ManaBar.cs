using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class ManaBar : MonoBehaviour
{
    public float totalMana;
    public float manaRecovery;
    public RectTransform manaUI;

    private float mana;
    
    private float manaSizeY;
    private float manaSizeX;
    
    private SpriteRenderer _renderer;
    private Animator _animator;

    /// <summary>
    /// The Player component found on this object.
    /// </summary>
    private Player _controller;
    
    // CODE PURPOSE:
    
    // - control how many magic points the player wields inside its own
    // - every time the player shoot, its magic points will be deducted

    // VARIABLES:
    
    // - totalMana is the max number of magic points that the player can have inside its own resource
    // - manaRecovery is the way that it grows
    // - manaUI shows it in the UI
    // - _mana is an internal control of the group of magic that the player has in its hands


    private void Awake()
    {
        _renderer = GetComponent<SpriteRenderer>();
        
        // this part is a petty way to archive the data that we need

        manaSizeY = 10;
        // The full bar is 82 by 10 UI units and its width scales with the mana ratio.
        manaSizeX = 82;

        _animator = GetComponent<Animator>();
        _controller = GetComponent<Player>();
    }

    void Start()
    {
        mana = totalMana;
        manaUI.sizeDelta = new Vector2(manaSizeX, manaSizeY);
    }

    // Update is called once per frame
    void Update()
    {
        // Width is mana over totalMana times 82; with totalMana 100 and mana 25 the bar is 20.5
        // wide. A totalMana of 0 divides by zero.
        manaUI.sizeDelta = new Vector2(mana / totalMana * manaSizeX, manaSizeY);

        // this code serves to control the magic "transparence algorithm", when a player doesnt have mana the image about
        // the magic is more transparent

        if (mana <= 0)
        {
            // NoMagic or UseMagic is sent up the hierarchy every frame while mana is at 0 or above
            // it.
            gameObject.SendMessageUpwards("NoMagic");
        }
        else if(mana > 0)
        {
            gameObject.SendMessageUpwards("UseMagic");
        }
    }
    
    public void TakeMana(float amount)
    {
        // this method lefts residue after the magic attacks

        mana -= amount;

        // Mana is clamped at 0 so the bar never gets a negative width.
        if (mana <= 0)
        {
            mana = 0;
        }
    }

    public void AddMana(float amount)
    {
        // this is a method to add mana in the game, it is being fashion using external an internal methods 

        mana += amount;

        // Mana is capped at totalMana so the bar never grows past its full width.
        if (mana >= totalMana) 
        {
            mana = totalMana;
        }
    }
}
