using UnityEngine;
using TMPro;

/// <summary>
/// Counts the player's silver and gold keys, shows them on screen and passes them to chests.
/// </summary>
public class Items : MonoBehaviour
{
    public bool miniMapState;

    public int _keySilver;
    public int _keyGold;

    private bool _catching;

    public TextMeshProUGUI keySilverText;
    public TextMeshProUGUI keyGoldText;

    /// <summary>
    /// Static, so every copy shares these values, and each Start resets them to 5, 0 and 3.
    /// </summary>
    private static int _recoveryLife;
    private static int _recoveryEnergy;
    private static int _recoveryMana;

    private void Start()
    {
        _recoveryLife = 5;
        _recoveryEnergy = 0;
        _recoveryMana = 3;

        keySilverText.text = _keySilver.ToString();
        keyGoldText.text = _keyGold.ToString();

        miniMapState = false;
    }
    private void Update()
    {
        // Redrawn every frame so changes made by KeySaves or chests show without further calls.
        keySilverText.text = _keySilver.ToString();
        keyGoldText.text = _keyGold.ToString();
    }

    public void KeyItemSilver() //sumar cantidad de llave silver
    {
        _catching = true;
        _keySilver = _keySilver + 1;
        _catching = false;
    }
    public void KeyItemGolden() //sumar cantidad de llave gold
    {
        _catching = true;
        _keyGold = _keyGold + 1;
        _catching = false;
    }

    /// <summary>
    /// 1 takes a silver key and 2 a gold key; counts never go below zero, and other values do
    /// nothing.
    /// </summary>
    public void KeyUsed(int amount)//se recibe un valor de un script pr para diferencie que tipo de llave debemos de restar por el valor de 1, si es la llave silver es 1 y la golden es 2
    {
        if (amount == 1)
        {
            _keySilver = _keySilver - 1;
            if (_keySilver < 0)
            {
                _keySilver = 0; 
            }
        }
        else if (amount == 2)
        {
            _keyGold = _keyGold - 1;
            if (_keyGold < 0)
            {
                _keyGold = 0;
            }
        }
    }
    /// <summary>
    /// Overwrites both counts with saved values, as when returning to a checkpoint.
    /// </summary>
    public void KeySaves(int silver, int gold) //menjador de regreso hacia CheckPointTriiger, cuando el jugador vuelve a necesitar ese valor del cofre abierto
    {
        _keySilver = silver;
        _keyGold = gold;
    }

    public void MiniMapCatch() //detectar camapa que activa la variable y desactiva el activador de miniMapa y que pueda aparecer el icono del miniMapa
    {
        miniMapState = true;
    }

    /// <summary>
    /// Runs each physics step while touching a chest and passes the current key count to it.
    /// </summary>
    private void OnTriggerStay2D(Collider2D collision) //casting pra verificar si se chcoca un cofre, y mandarlo a llamar en caso de detectar el tag
    {
        if (collision.CompareTag("ChestSilver"))
        {
            collision.SendMessageUpwards("OpenSilverChest", _keySilver);
        }
        if(collision.CompareTag("ChestGold"))
        {
            collision.SendMessageUpwards("OpenGoldChest", _keyGold);
        }
    }
}
