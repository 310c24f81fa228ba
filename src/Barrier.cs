/*
 * Keeps a barrier object that plays a sound while visible and can be switched on and off by
 * BarrierStart and BarrierStop. A barrier with _power set to 1 turns itself off once the player is
 * dying.
 */
using UnityEngine;

public class Barrier : MonoBehaviour
{
    [SerializeField] private int _power;
    private AudioSource _audio;
    private Player player;

    private void Awake()
    {
        _audio = GetComponent<AudioSource>();

        player = FindObjectOfType<Player>();
    }

    private void Start()
    {
        BarrierStart();
    }
    private void Update()
    {
        // Only barriers with _power 1 react to the player's death; others stay active.
        if (_power == 1 && player.GetIsDying())
        {
            gameObject.SetActive(false);
        }
    }
    public void BarrierStop()
    {
        gameObject.SetActive(false);
    }
    public void BarrierStart()
    {
        gameObject.SetActive(true);
    }
    private void OnBecameVisible()
    {
        _audio.Play();
    }
    private void OnBecameInvisible()
    {
        _audio.Stop();
    }
}
