using UnityEngine;

/// <summary>
/// Trigger area that sends the player into the hole, and tells a magic shield to stop the effect
/// instead.
/// </summary>
public class Diseabler : MonoBehaviour
{
    private bool _hitting;

    private void Start()
    {
        _hitting = false;
    }

    private void OnTriggerEnter2D(Collider2D collision) //como se trrata de un casting se recibe por sendMessage al jugador a desactivar, o sacarlo del espejo
    {
        // The flag lets the player be sent only once per entry; it resets only when the player
        // leaves the area.
        if (collision.CompareTag("Player") && !_hitting)
        {
            _hitting = true;
            collision.SendMessageUpwards("IntoTheHole");
        }
        if (collision.CompareTag("MagicShield")) //avisa que hay shield magico y se interrumpe el efecto
        {
            collision.SendMessageUpwards("Diseabler");
        }
    }
    private void OnTriggerExit2D(Collider2D collision) //cuando no hay nada dentro del disabler se vuelve a habilitar recibir al jugador
    {
        if(collision.CompareTag("Player"))
        {
            _hitting = false;
        }
    }
}
