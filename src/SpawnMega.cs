using UnityEngine;

/// <summary>
/// isDead is static so PlayerHealth can clear it without a reference.
/// </summary>
public class SpawnMega : MonoBehaviour
{
    public static bool isDead;
}
