/*
 * Drives a projectile that flies at a constant speed along a direction and fades its sprite from
 * initialColor to finalColor over livingTime seconds. Start schedules its destruction and Update
 * reads the elapsed fraction of that lifetime. FixedUpdate sets the physics velocity. A trigger
 * contact with a Player, Guard or Ground collider destroys it, and the first two also apply a hit.
 */
using UnityEngine;

public class Bullet_g : MonoBehaviour
{
    public float speed;
    public float livingTime;
    public float damage;
    public Vector2 direction;

    public Color initialColor;
    public Color finalColor;

    private Rigidbody2D _rigidbody;
    private SpriteRenderer _renderer;
    private float _startingTime;

    private void Awake() 
    {
       _renderer = GetComponent<SpriteRenderer>();
       _rigidbody = GetComponent<Rigidbody2D>();
       // The colour set in the inspector is replaced here, so the fade always starts from white.
       initialColor = Color.white; 
    }
    private void Start()
    {
        _startingTime = Time.time;
        Destroy(gameObject, livingTime);
    }
    private void Update()
    {
        // With livingTime 2 and 1 second elapsed this gives 0.5, the halfway colour. Color.Lerp
        // clamps values past 1.
        float normalizedTime = (Time.time - _startingTime) / livingTime;
        _renderer.color = Color.Lerp(initialColor, finalColor, normalizedTime); 
    }

    private void FixedUpdate() {
        // Normalizing makes speed alone set the magnitude, and a zero direction gives zero
        // velocity.
        Vector2 velocity = direction.normalized * speed;
        _rigidbody.velocity = velocity;
    }

    private void OnTriggerEnter2D(Collider2D collision) 
    {
        if(gameObject.activeSelf)
        {
            
            if (collision.CompareTag("Player") && gameObject.activeSelf )
            {
             FindObjectOfType<Player>().GetComponent<PlayerHealth>().AddDamage(damage, false);
             Destroy(gameObject);
            }

            if(collision.CompareTag("Guard") && gameObject.activeSelf) 
            {
            // Sends TakeEnergy with 15 to the hit object and its parents.
            collision.SendMessageUpwards("TakeEnergy", 15);
            Destroy(gameObject);
            }

            if(collision.CompareTag("Ground"))
            {
              Destroy(gameObject);  
            }

        }
    }

    public void Destroy()
    {
       Destroy(gameObject); 
    }
}
