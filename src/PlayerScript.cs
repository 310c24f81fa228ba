using UnityEngine;

/// <summary>
/// Player of the catch mini-game. Health is static so falling objects can lower it without a
/// reference.
/// </summary>
public class PlayerScript : MonoBehaviour
{
    public static int Health;
}
