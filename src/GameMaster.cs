using UnityEngine;

/// <summary>
/// Keeps one instance across scene loads so the last checkpoint position survives reloads.
/// </summary>
public class GameMaster : MonoBehaviour
{
    private static GameMaster instance;
    public Vector2 lastCheckpointPos;

    private void Awake()
    {
        if(instance == null)
        {
            instance = this;
            DontDestroyOnLoad(instance);//no se destruye al cargar otra escena
        }
        else
        {
            // A later copy destroys itself and leaves the first instance's data in place.
            Destroy(gameObject);//se destruye el duplicado
        }
    }
}
