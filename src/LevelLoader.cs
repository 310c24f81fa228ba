using UnityEngine;

/// <summary>
/// Sits on the crossfade object. LoadScenes fades to black and Dying fades back in, through the
/// Start and End triggers of its Animator.
/// </summary>
public class LevelLoader : MonoBehaviour
{
    private Animator _animator;

    private void Awake()
    {
        _animator = GetComponent<Animator>();
    }

    public void LoadScenes()
    {
        _animator.SetTrigger("Start");
    }

    public void Dying()
    {
        _animator.SetTrigger("End");
    }
}
