/*
 * Runs a gold chest the same way as the silver one, but against the golden chest flags, and uses
 * key type 2 when opened. Update reads the player's up input and the key count to decide whether
 * opening is allowed, and mirrors the saved flag chosen by _selector. While the player overlaps,
 * the prompt is shown or hidden, and pressing up with a key plays the open animation and sound,
 * spawns and launches the reward, records the flag, and hides the minimap icon.
 */
using UnityEngine;
using UnityEngine.UI;

public class OpenChestGold : MonoBehaviour
{
    public GameObject objectCatch;
    public GameObject openTxt;
    public GameObject point;
    public GameObject miniMapIcon;
    [SerializeField] private int _selector;
    private bool _activeObject;
    private bool _opened;
    private bool _haveKey;
    private bool _isCatch;
    private int _key;
    private float _verticalInput;
    private Animator _animator;
    private AudioSource _audio;
    private Player player;
    private void Awake()
    {
        _animator = gameObject.GetComponent<Animator>();
        _audio = GetComponent<AudioSource>();
        player = FindObjectOfType<Player>();
    }
    // Start is called before the first frame update
    void Start()
    {
        _opened = false;
    }
    // Update is called once per frame
    void Update()
    {
        // The cached player's input is read only while more than one object carries the Player
        // tag; otherwise the last value stays.
        if(GameObject.FindGameObjectsWithTag("Player").Length > 1)
        {
            _verticalInput = player.GetVerticalInput();
        }

        if (_verticalInput > 0 && _key > 0)
        {
            _activeObject = true;
        }
        // Any key count of 0 or below, or no upward input, turns opening off.
        if (_verticalInput <= 0 || _key <= 0)
        {
            _activeObject = false;
        }

        // Clamping keeps _key at least 0, so _haveKey is true exactly when the count is positive.
        if (_key <= 0)
        {
            _key = 0;
            _haveKey = false;
        }
        else if (_key > 0)
        {
            _haveKey = true;
        }

        if (GameObject.FindGameObjectsWithTag("Player").Length < 1)
        {
            openTxt.SetActive(false);

        }

        // _selector 1 to 4 maps to _goldenChest1 to _goldenChest4; other values never set
        // _isCatch.
        if (_selector == 1)
        {
            _isCatch = FindObjectOfType<ObjectLevelsSpwan>()._goldenChest1;
        }
        if (_selector == 2)
        {
            _isCatch = FindObjectOfType<ObjectLevelsSpwan>()._goldenChest2;
        }
        if (_selector == 3)
        {
            _isCatch = FindObjectOfType<ObjectLevelsSpwan>()._goldenChest3;
        }
        if (_selector == 4)
        {
            _isCatch = FindObjectOfType<ObjectLevelsSpwan>()._goldenChest4;
        }
        // A stored flag puts the chest in its opened state on every frame, including right after a
        // load.
        if (_isCatch == true)
        {
            Opened();
        }
    }
    private void OnTriggerStay2D(Collider2D collision)
    {
        //txt
        if (collision.CompareTag("Player") && _opened == false && _haveKey == true && _isCatch == false)
        {
            openTxt.SetActive(true);
        }
        // With && evaluated before ||, a false _haveKey hides the prompt for any collider.
        if (collision.CompareTag("Player") && _opened == true || _haveKey == false)
        {
            openTxt.SetActive(false);
        }

        // No _isCatch check here: a saved chest is kept out because Update's call to Opened has
        // already set _opened.
        if (collision.CompareTag("Player") && _activeObject && _opened == false)
        {
            _animator.SetTrigger("Open");
            _opened = true;
            // Key type 2 is sent, where the silver chest sends 1.
            collision.SendMessageUpwards("KeyUsed", 2);
            _audio.Play();
            GameObject catchObjects = Instantiate(objectCatch, new Vector2(point.transform.position.x, point.transform.position.y), Quaternion.identity);
            catchObjects.GetComponent<Rigidbody2D>().AddForce(Vector2.up * 2.0f, ForceMode2D.Impulse);
            catchObjects.SetActive(true);
            FindObjectOfType<ObjectLevelsSpwan>().StockingGoldenChest(_selector);
            miniMapIcon.SetActive(false);
            

        }
    }
    void Opened()
    {
        _animator.SetTrigger("Open");
        _opened = true;
        miniMapIcon.SetActive(false);

    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        //text
        if (collision.CompareTag("Player"))
        {
            openTxt.SetActive(false);
        }
    }

    /// <summary>
    /// Sets the key count from outside; negative values become 0 on the next Update.
    /// </summary>
    public void OpenGoldChest(int amount)
    {
        _key = amount;
    }
}
