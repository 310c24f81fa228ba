/*
 * A moving fire hazard that damages and knocks back the player while touching them, damages
 * enemies and signals WildFire-tagged triggers. While the player is dying it snaps back to its
 * start, stops the camera shake and the gamepad vibration, and calls PauseGame.BossFight again
 * once the player recovers.
 */
using UnityEngine;

public class WildFire : MonoBehaviour
{
    Player player;
    PlayerHealth health;
    EnergyBar energy;
    Rigidbody2D _rigidbody;

    Vector2 initialPosition;

    bool _isSounding;
    bool _isShaking;

    public Vector2 direction;
    public float speed;
    public float damage;
    public float knockBack;

    private void Awake()
    {
        _rigidbody = GetComponent<Rigidbody2D>();
        player = FindObjectOfType<Player>();
        health = FindObjectOfType<PlayerHealth>();
        energy = FindObjectOfType<EnergyBar>();
    }

    private void Start()
    {
        initialPosition = gameObject.transform.position;
        FindObjectOfType <PauseGame>().BossFight();
        _isSounding = true;
    }

    private void Update()
    {
        if (player.GetIsDying())
        {
            CineMachineScript.Instance.CameraShake(0, 0);
            Hinput.gamepad[0].StopVibration();
            _rigidbody.transform.position = initialPosition;
            _isSounding = false;
            _isShaking = false;
        }
        if (!player.GetIsDying()&& !_isSounding)
        {
            _isSounding = true;
            FindObjectOfType<PauseGame>().BossFight();
        }

        // Only x is scaled by speed, and y takes direction.y as it is, so direction (1, -0.5) with
        // speed 4 gives velocity (4, -0.5).
        _rigidbody.velocity = new Vector2(direction.x * speed, direction.y);
        if (!_isShaking)
        {
            _isShaking = true;
        }
    }

    /// <summary>
    /// Stay runs every physics step of overlap, so damage and knockback are applied repeatedly, not
    /// once per contact.
    /// </summary>
    private void OnTriggerStay2D(Collider2D collision)
    {
        if (collision.CompareTag("WildFire") && gameObject.activeSelf)
        {
            // If the receiver is WildFireActivate, its ActiveFire turns off that trigger's
            // collider, which ends these repeated sends.
            collision.SendMessageUpwards("ActiveFire");
        }
        if (collision.CompareTag("Player") && gameObject.activeSelf && GameObject.FindGameObjectsWithTag("Player").Length != 0)
        {
            health.AddDamage(damage, false);
            player.KnockBack(knockBack, gameObject.transform.position);
        }
        if (collision.CompareTag("Enemy") && gameObject.activeSelf)
        {
            collision.SendMessageUpwards("AddDamage", damage);
        }
    }
    public void NewInitialPosition()
    {
        // Moves the respawn point used by the dying reset in Update to a fixed scene position.
        initialPosition = new Vector2(-58f, 0.78f);
    }

    private void OnBecameVisible()
    {
        CineMachineScript.Instance.CameraShake(0.5f, 200);
    }

    private void OnBecameInvisible()
    {
        CineMachineScript.Instance.CameraShake(0, 0);
    }
}
