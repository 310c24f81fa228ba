/*
 * Moves a platform between its starting top position and a point `distance` below it, at one unit
 * per second. While the player stands in its trigger, vertical input picks the direction and the
 * matching menu prompt appears. Update drives the velocity from the moving flags, stops at either
 * end, plays the looping move sound and the stop sound, and updates the linked button's state.
 */
using UnityEngine;

public class Elevator : MonoBehaviour
{
    private Player player;

    private AudioSource _audio;
    private Rigidbody2D _rigidbody;
    private Collider2D _collider;

    private Vector2 _initialPosition;
    private float _verticalInput;

    private bool _isDowning;
    private bool _isScaling;
    private bool _isMovingDown;
    private bool _isMovingUp;
    private bool _isUp;
    private bool _isDown;
    private bool _isActive;
    private bool _isStop;
    private bool _isSound;
    public float distance;

    public GameObject topPoint;
    public GameObject elevatorMenuUp;
    public GameObject elevatorMenuDown;
    public GameObject button;

    public AudioClip audioMoving;
    public AudioClip audioStop;


    void Awake()
    {
        _rigidbody = GetComponent<Rigidbody2D>();
        _collider = GetComponent<Collider2D>();
        _audio = GetComponent<AudioSource>();
        player = FindObjectOfType<Player>();
    }

    // Start is called before the first frame update
    void Start()
    {
        _initialPosition = gameObject.transform.position;
        _isSound = false;
    }

    // Update is called once per frame
    void Update()
    {
         // Vertical input is refreshed only while more than one object has the Player tag;
         // otherwise the last value read stays.
         if (GameObject.FindGameObjectsWithTag("Player").Length > 1 )
         {
             _verticalInput = player.GetVerticalInput();
         }
        
        // Being within 0.1 of the start counts as the top. On the way up this marks _isUp early,
        // but the climb keeps going until it is within 0.05.
        if (Vector2.Distance(_initialPosition, gameObject.transform.position) <= 0.1f)
        {
            _isUp = true;
            
            if (button!=null)
            {
                button.GetComponent<ButtonElevator>().UpButton();
            }
            
            
        }
        else if (Vector2.Distance(_initialPosition, gameObject.transform.position) > 0.1f)
        {
            // Away from the top the body is stopped every frame. The moving branches below set a
            // new velocity later in the same frame.
            _rigidbody.velocity = new Vector2(0f, 0f);
        }

        if (Vector2.Distance(_initialPosition, gameObject.transform.position) >= distance && button != null)
        {
            button.GetComponent<ButtonElevator>().DownButton();
            _rigidbody.velocity = new Vector2(0f, 0f);
        }


        if (_isMovingDown)
        {
            // _isSound makes the looping move sound start once per trip; each arrival clears it.
            if (!_isSound)
            {
                _isSound = true;
                SoundMaster(1);
            }
            
            _isUp = false;
            _isMovingUp = false;
            _isDowning = false;
            elevatorMenuDown.SetActive(false);

            _rigidbody.velocity = new Vector2(0f, -1f);
            topPoint.SetActive(false);

            // A speed of 1 means a distance of 5 takes about five seconds to cover.
            if (Vector2.Distance(_initialPosition, gameObject.transform.position) >= distance)
            {
                SoundMaster(2);
                _isSound = false;
                _rigidbody.velocity = new Vector2(0f, 0f);
                _isDown = true;
                _isMovingDown = false;
            }

        }

        if (_isMovingUp)
        {
            if (!_isSound)
            {
                _isSound = true;
                SoundMaster(1);
            }
            
            _isDown = false;
            _isMovingDown = false;
            _isScaling = false;
            elevatorMenuUp.SetActive(false);

            _rigidbody.velocity = new Vector2(0f, 1f);
            if (Vector2.Distance(_initialPosition, gameObject.transform.position) <= 0.05)
            {
                SoundMaster(2);
                _isSound = false;
                _rigidbody.velocity = new Vector2(0f, 0f);
                _isUp = true;
                _isMovingUp = false;
                topPoint.SetActive(true);
            }
                    
        }

        // A descent that ends by stopping the audio rather than playing the stop clip.
        if (_isStop)
        {
            _rigidbody.velocity = new Vector2(0f, -1f);
            
            if (Vector2.Distance(_initialPosition, gameObject.transform.position) >= distance)
            {
                _audio.Stop();
                _rigidbody.velocity = new Vector2(0f, 0f);
                _isDown = true;
                _isMovingDown = false;
                _isStop = false;
            }
        }


    }

    public void ElevatorUp()
    {
        _isMovingUp = true;
        _isActive = true;
        _isMovingDown = false;
       
    }
    public void ElevatorDown()
    {
        _isMovingUp = false;
        _isActive = true;
        _isMovingDown = true;
        
    }

    public void ElevatorActive()
    {
        _isActive = true;
    }

    public void ElevatorOff()
    {
        _isActive = false;

    }

    public void SoundMaster(int sound)
    {
        if (sound == 1)
        {
            _audio.clip = audioMoving;
            _audio.Play();
            _audio.loop = true;
        }
        
        if (sound == 2)
        {
            _audio.clip = audioStop;
            _audio.Play();
            _audio.loop = false;
        }
    }

    private void OnTriggerStay2D(Collider2D collision)
    {
        // Downward input at the top starts a descent, and upward input at the bottom starts a
        // climb. Both need the elevator to be active.
        if (collision.CompareTag("Player") && _isActive && _verticalInput < 0 && _isUp )
        {
            _isMovingDown = true;
            _isMovingUp = false;

        }

        if (collision.CompareTag("Player") && _isActive && _verticalInput > 0 && _isDown )
        {
            _isMovingUp = true;
            _isMovingDown = false;

           
        }

        if (collision.CompareTag("Player") && !_isScaling && !_isDowning && _isUp && _isActive)
        { 
            
            elevatorMenuDown.SetActive(true);
        }

        if (collision.CompareTag("Player") && !_isScaling && !_isDowning && _isDown && _isActive)
        {
            elevatorMenuUp.SetActive(true);
        }

    }

    /// <summary>
    /// Leaving the trigger hides both prompts.
    /// </summary>
    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            elevatorMenuDown.SetActive(false);
            elevatorMenuUp.SetActive(false);
        }
    }


}
