/*
 * Drives a 2D platformer character in Unity. Input callbacks bound in Awake raise shared bool
 * flags and start timed coroutines. Update reads animator state tags and the ground and wall
 * overlap circles. FixedUpdate turns the flags into Rigidbody2D velocities, and LateUpdate feeds
 * state back to the animator. A move usually lasts as long as the coroutine that clears its flag
 * after a fixed wait. Upgrade codes unlock abilities through BootsMaster and the three magic
 * setters; SavePlayer copies that state into public fields for SaveSystem, and LoadPlayer replays
 * it. Sound, energy, mana, health and icons are reached through SendMessageUpwards.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using XInputDotNetPure;

/// <summary>
/// Expects a Rigidbody2D, Animator, SpriteRenderer, SelectMagic and CatchSouls on the same
/// GameObject and an IceThrow in a child, because Awake fetches them with GetComponent and later
/// code uses them without null checks.
/// </summary>
public class Player : MonoBehaviour
{

    /// <summary>
    /// Horizontal speed in units per second. Once running is unlocked, RunAction and DontRunAction
    /// overwrite it with 2 and 1.5, so the Inspector value only lasts until the first attack-button
    /// press or release.
    /// </summary>
    [SerializeField] private float speed;
    [SerializeField] private float groundCheckRadius;
    [SerializeField] private float wallCheckRadius;
    [SerializeField] private float jumpForce;
    /// <summary>
    /// Seconds the Idle-tagged animator state must last before LateUpdate fires the LongIdle
    /// trigger.
    /// </summary>
    [SerializeField] private float longIdleTime;
    /// <summary>
    /// Seconds the guard stays up after a parry press; ParryingShield keeps _isParrying set 1 s
    /// longer.
    /// </summary>
    [SerializeField] private float _parryingTime;
    /// <summary>
    /// Energy spent per normal or strong attack; a tackle spends twice this.
    /// </summary>
    [SerializeField] private float _energyWaste;
    [SerializeField] private float _manaWaste;

    public Transform groundCheck;
    public Transform wallCheck;
    public Transform soulPoint;
    public GameObject recovering;
    public GameObject recoveringSouls;
    public GameObject soulCapturing;
    public GameObject leftFoot;
    public GameObject rightFoot;
    public GameObject objectCapture;
    public GameObject effectJump;
    public GameObject teleport;
    public GameObject hitBoxForce;
    public GameObject dustParticle;
    public GameObject dustWalk;
    public GameObject dustClimb;
    public GameObject attackEffect;
    public GameObject attackStrongEffect;
    public GameObject shield;
    public GameObject miniMap;
    public GameObject deathSound;
    public GameObject shadowProjection;
    public LayerMask groundLayer;

    private Vector2 _movement;
    private Vector2 _vertical;
    private Vector2 dustPosition;
    /// <summary>
    /// Last position where the ground check hit; on death it becomes soulReleasePoint.
    /// </summary>
    private Vector2 _playerTracking;
    /// <summary>
    /// Velocity handed in by OnPlatforming; only its x part is used, in place of input speed, while
    /// _onPlatform holds.
    /// </summary>
    private Vector2 _platformVelocity;
    public Vector2 soulReleasePoint;
    private Vector3 _items;
    /// <summary>
    /// Unlock markers: x for the necklace, y for blue magic, z for red magic, each set to 1 by the
    /// matching setter; each cast handler runs only when its component is above 0.
    /// </summary>
    private Vector3 _magicSelect;

    private bool _facingRight;
    private bool _isGrounded;
    private bool _isWall;
    private bool _isAttacking;
    private bool _tired;
    private bool _crouch;
    private bool _isRecovering;
    private bool _isRecoveringSouls;
    private bool _effectSouls;
    private bool _soulTrigger;
    private bool _soulStopping;
    private bool _isHurt;
    private bool _isMagic;
    private bool _canRun;
    private bool _canJump;
    private bool _canClimb;
    private bool _canTeleport;
    private bool _canShadow;
    private bool _magicShield;
    private bool _noMagic;
    private bool _recovery;
    private bool _isDying;
    private bool _isKnockBackLeft;
    private bool _isKnockBackRight;
    private bool _isKnockBack;
    private bool _isDoubleJump;
    private bool _isTeleporting;
    private bool _isJumping;
    private bool _isFloating;
    private bool _isTackling;
    private bool _isTackle;
    private bool _isClimbing;
    private bool _lookingUp;
    private bool _canLookUp;
    private bool _canCrouch;
    private bool _magicTornado;
    private bool _magicIce;
    private bool _magicFire;
    private bool _magicExplosion;
    private bool _magicCure;
    /// <summary>
    /// Strong-attack window, true from 0.46 s to 0.92 s after a normal attack starts Combo;
    /// AttackAction needs it false and AttackActionStrong needs it true.
    /// </summary>
    private bool _waitAttack;
    private bool _onPlatform;
    private bool _movingPlatform;
    private bool _canMiniMap;
    private bool _isParrying;
    private bool _onGuard;
    private bool _creatingMagic;
    private bool _canSouls;
    private bool _inShadow;
    private bool _shadowing;
    /// <summary>
    /// Set and cleared from outside by ChangingStage and StartingStage; while true, Update skips
    /// all input and ground handling and FixedUpdate's first block halts the body.
    /// </summary>
    private bool _changingStage;
    private bool _running;

    private float verticalInput;
    private float horizontalInput;
    private float _longIdleTimer;
    private float _knockBackVelocity;

    private int _itemSelect;
    private int _magicBlue;
    private int _magicRed;
    private int _magicNeck;
    /// <summary>
    /// Soul count copied from CatchSouls in Awake and later by CanRecoverSouls or DontRecoverSouls;
    /// RecoverySouls converts at most 100 of it per use.
    /// </summary>
    private int _souls;
    /// <summary>
    /// Last boots code from 1 to 5 passed to BootsMaster; saved as bootsSave and replayed on load.
    /// </summary>
    private int _bootsState;
    /// <summary>
    /// Static, so a value written by ControllerMaster outlives this instance and is copied into the
    /// public padSelector in each Start.
    /// </summary>
    private static int _padSelector;

    public bool miniMapSave;
    public bool swordState;
    public Vector3 magicSave;
    public int bootsSave;
    public int magicMasterBlue;
    public int magicMasterRed;
    public int magicMasterNeck;
    public int itemMaster;
    public int soulsSave;
    public int goldKey;
    public int silverKey;
    public int leafSelector;
    public int padSelector;
    public string level;
    public float protectionLeaf;

    private Rigidbody2D _rigidbody;
    private Animator _animator;
    private IceThrow throwIce;
    private SelectMagic _selectMagic;
    private SpriteRenderer _renderer;
    private ObjectLevelsSpwan items;
    private LoadScenes scenes;
    private PlayerControl controls;

    /// <summary>
    /// Binds input callbacks on a new PlayerControl. Unity calls Awake before OnEnable, which
    /// enables the Gameplay map, so controls exists by then. On press, Attack runs AttackAction,
    /// RunAction and AttackActionStrong in that order, and Magic2 runs TeleportAction,
    /// RedMagicAction and ShadowAction. Each handler checks its own conditions, so one press can
    /// start more than one of them when several conditions hold.
    /// </summary>
    private void Awake()//PreencherHeraÃ§Ã¡rio
    {
        _rigidbody = GetComponent<Rigidbody2D>();
        _animator = GetComponent<Animator>();
        _facingRight = true;
        _renderer = GetComponent<SpriteRenderer>();
        throwIce = GetComponentInChildren<IceThrow>();
        _selectMagic = GetComponent<SelectMagic>();
        // Initial soul count; later values arrive through CanRecoverSouls and DontRecoverSouls.
        _souls = gameObject.GetComponent<CatchSouls>()._soulCatch;
        controls = new PlayerControl();
        controls.Gameplay.Jump.performed += ctx => JumpAction();
        controls.Gameplay.Magic2.performed += ctx => TeleportAction();
        controls.Gameplay.RecoveringMana.performed += ctx => RecoveryManaAction();
        controls.Gameplay.RecoveringMana.canceled += ctx => DontRecoveryManaAction();
        controls.Gameplay.Attack.performed += ctx => AttackAction();
        controls.Gameplay.Attack.performed += ctx => RunAction();
        controls.Gameplay.Attack.canceled += ctx => DontRunAction();
        // One press cannot fire both attacks. AttackAction starts Combo, which only raises
        // _waitAttack 0.46 s later, and AttackActionStrong requires it raised.
        controls.Gameplay.Attack.performed += ctx => AttackActionStrong();
        controls.Gameplay.Tackle.performed += ctx => TackleAction();
        controls.Gameplay.Shield.performed += ctx => ShieldAction();
        controls.Gameplay.MagicRecovery.performed += ctx => HealingMagicAction();
        controls.Gameplay.Magic2.performed += ctx => RedMagicAction();
        controls.Gameplay.Magic1.performed += ctx => BlueMagicAction();
        controls.Gameplay.Magic2.performed += ctx => ShadowAction();
        controls.Gameplay.MoveMove.performed += ctx =>
        {
            // Raw stick value on both axes; Update splits it into the two input fields and
            // FixedUpdate normalizes it.
            _movement = ctx.ReadValue<Vector2>();
        };
        controls.Gameplay.MoveMove.canceled += ctx =>
        {
            // Zeroed on release so the character stops instead of keeping the last stick value.
            _movement = Vector2.zero;
        };
    }

    private void Start()
    {

        _noMagic = false;
        _canRun = false;
        _creatingMagic = false;
        _canClimb = false;
        _magicTornado = false;
        _magicCure = false;
        _magicIce = false;
        _isFloating = false;
        _isClimbing = false;
        _soulTrigger = false;
        _canLookUp = true;
        _inShadow = false;
        _canShadow = false;
        _changingStage = false;
        _onPlatform = false;
        _movingPlatform = false;
        _running = false;

        _magicSelect = Vector3.zero;
        // Copies the static selector into the public field, so a value set under an earlier
        // instance shows up here.
        padSelector = _padSelector;
    }

    /// <summary>
    /// Derives per-frame state from the animator and the two overlap circles, then sets the crouch
    /// and look-up poses. The Death tag is checked first. During a stage change everything else is
    /// skipped, so all flags keep their last values.
    /// </summary>
    private void Update()//atualizaÃ§Ã£o de frame
    {
        if (_animator.GetCurrentAnimatorStateInfo(0).IsTag("Death"))
        {
            _isDying = true;
            // While dying, the release point stays at the last grounded position rather than
            // following the falling body.
            soulReleasePoint = _playerTracking;
        }
        else if (!_changingStage)
        {
            _isDying = false;

            // _isHurt follows the Hurt animator tag, so it lasts exactly as long as that state and
            // blocks most actions meanwhile.
            if (_animator.GetCurrentAnimatorStateInfo(0).IsTag("Hurt"))//dano
            {
                _isHurt = true;
            }
            else
            {
                _isHurt = false;
            }

            //Flip
            if (_movement.x < 0 && _facingRight && !_creatingMagic)
            {
                // Turns only when the stick points against the facing and no magic is being cast;
                // Flip itself also refuses during an attack.
                Flip();
            }
            else if (_movement.x > 0 && !_facingRight && !_creatingMagic)
            {
                Flip();
            }

            verticalInput = _movement.y;
            horizontalInput = _movement.x;

            if (horizontalInput != 0)
            {
                // Any horizontal input ends platform riding so FixedUpdate uses input speed again;
                // OnPlatforming only restarts riding while input is zero.
                _onPlatform = false;
            }

            // OverlapCircle returns a collider on groundLayer or null, which converts to true or
            // false here; the wall check uses the same layer.
            _isGrounded = Physics2D.OverlapCircle(groundCheck.position, groundCheckRadius, groundLayer);
            _isWall = Physics2D.OverlapCircle(wallCheck.position, wallCheckRadius, groundLayer);

            if (_isGrounded)//limpar as variaveis das interaÃ§Ãµes com o ambiente
            {
                _isFloating = false;
                // Refreshed every grounded frame as the fallback point for soul release.
                _playerTracking = transform.position;
                soulReleasePoint = transform.position;
            }

            if (!_isGrounded)
            {
                //trigger jump
                if (!_isAttacking)
                {
                    // Set again on every airborne frame unless an attack is playing.
                    _animator.SetTrigger("Jumping");
                }
                _animator.SetBool("LookingUp", false);
                _animator.SetBool("Crouch", false);
                _lookingUp = false;
                _crouch = false;
            }

            if (_tired)
            {
                // Tiredness hides the shield every frame, even in the middle of a parry.
                shield.SetActive(false);
            }

            //agachado
            if (_movement.y < 0 && !_isAttacking && _isGrounded && !_isRecovering)
            {
                // Crouch only starts when grounded and not attacking or recovering. _canCrouch
                // goes false here, and TackleAction checks it, so a tackle cannot start from a
                // crouch.
                _animator.SetBool("Crouch", true);
                _animator.SetBool("LookingUp", false);
                _crouch = true;
                _lookingUp = false;
                _canCrouch = false;
            }
            //olhando pra cima
            if (_movement.y > 0 && !_isAttacking && _isGrounded && !_isRecovering && !_isTackle && _canLookUp)
            {
                // Look-up additionally needs no tackle push in progress and _canLookUp.
                _animator.SetBool("LookingUp", true);
                _animator.SetBool("Crouch", false);
                _lookingUp = true;
                _crouch = false;
            }
            // && binds tighter than ||, so this reads y == 0 || (x != 0 && !_isHurt). A neutral
            // vertical axis always clears both poses, and horizontal input clears them unless
            // hurt. Example: grounded input (0.5, -1) sets Crouch above and clears it here in the
            // same frame, so crouching needs a purely vertical stick.
            if (_movement.y == 0 ||_movement.x != 0 && !_isHurt)
            {
                _animator.SetBool("LookingUp", false);
                _animator.SetBool("Crouch", false);
                _lookingUp = false;
                _crouch = false;
                _canCrouch = true;

                if (!_canLookUp)
                {
                    StartCoroutine("LookingUp");
                }
            }
        }
    }

    /// <summary>
    /// Turns the flags into Rigidbody2D velocity. The blocks run in order and each later one
    /// overwrites the earlier ones, so knockback, double jump, climbing and tackle win over walking
    /// and standing still.
    /// </summary>
    private void FixedUpdate()//atualizaÃ§Ã£o a cada frame guardando as mudanÃ§as realizadas em variaveis
    {
        if (_isDying || _changingStage)
        {
            // Dying or a stage change discards input and halts the body; the later blocks check
            // _isDying but not _changingStage.
            horizontalInput = 0;
            verticalInput = 0;
            _movement = Vector2.zero;
            _rigidbody.velocity = new Vector2(0, 0);
        }
        else if (!_isDying && !_changingStage)
        {
            //movimento
            float horizontalVelocity = _movement.normalized.x * speed;
            
            // Input is normalized first, so any tilt gives full speed. With speed 1.5, (0.3, 0)
            // becomes (1, 0) and moves at 1.5, while (0.7, 0.7) becomes about (0.707, 0.707) and
            // moves at about 1.06. Vertical speed is left to gravity and jumps.
            if (!_onPlatform)
            {
                _rigidbody.velocity = new Vector2(horizontalVelocity, _rigidbody.velocity.y);
            }
            else if (_onPlatform)
            {
                // On a platform the body takes the platform's x velocity; input is zero here,
                // because Update drops _onPlatform on any horizontal input.
                _rigidbody.velocity = new Vector2(_platformVelocity.x, _rigidbody.velocity.y);
            }
        }

        // States that root the player. Grounded and off a platform, the body stops dead; in the
        // air or on a platform it keeps its current velocity.
        if (_isAttacking || _crouch || _isRecovering || _isHurt || _onGuard || _soulStopping || _lookingUp || _creatingMagic || _isRecoveringSouls)//parado
        {
            if (_isGrounded && !_onPlatform)
            {
               _rigidbody.velocity = new Vector2(0, 0);
            }
            else if (!_isGrounded || _onPlatform)
            {
                _rigidbody.velocity = new Vector2(_rigidbody.velocity.x, _rigidbody.velocity.y);
            }
        }

        if (_isTeleporting && !_isDying)
        {
            // Teleport dash: 2.7 units per second toward the facing given by the sign of
            // localScale.x, with zero vertical speed and gravity off, for the 0.7 s that
            // Teleporting keeps _isTeleporting true.
            float direction = 0;

            if (_rigidbody.transform.localScale.x < 0)
            {
                direction = -2.7f;
            }
            else
            {
                direction = 2.7f;
            }

            _rigidbody.velocity = new Vector2(direction, 0);
            _rigidbody.gravityScale = 0;
        }
        if (!_isTeleporting)
        {

           _rigidbody.velocity = new Vector2(_rigidbody.velocity.x, _rigidbody.velocity.y);
            // Restores gravity 1.2 on every physics step outside a teleport, so a gravityScale set
            // anywhere else is overwritten here.
            _rigidbody.gravityScale = 1.2f;
        }

        // KnockBack raises _isKnockBackRight when the player is at or right of the source, pushing
        // +x, and _isKnockBackLeft otherwise, pushing -x. Both direction flags clear after 0.1 s,
        // while _isKnockBack lasts 0.1 s more; in that second window the !_isKnockBackLeft branch
        // zeroes horizontal speed. Example: force 3 from a source on the left gives x = 3 for 0.1
        // s, then x = 0 for 0.1 s.
        if (_isKnockBack && !_isDying)//knock back
        {
            if (_isKnockBackLeft)
            {
                _rigidbody.velocity = new Vector2(-_knockBackVelocity, _rigidbody.velocity.y);
            }
            else if (_isKnockBackRight && _isKnockBack)
            {
                _rigidbody.velocity = new Vector2(_knockBackVelocity, _rigidbody.velocity.y);
            }
            else if (!_isKnockBackLeft)
            {
                _rigidbody.velocity = new Vector2(0, _rigidbody.velocity.y);
            }
            else if (!_isKnockBackRight && _isKnockBack)
            {
                _rigidbody.velocity = new Vector2(0, _rigidbody.velocity.y);
            }
        }

        if (_isDoubleJump && !_isDying)//dupla pulada
        {
            // Holds vertical speed at 3 on each physics step for the 0.125 s that EffectJump keeps
            // _isDoubleJump set, rather than adding an impulse.
            _rigidbody.velocity = new Vector2(_rigidbody.velocity.x, 3);
        }

        if (_isClimbing && !_isDying)//escalando
        {
            // The climb kick pushes away from the facing side: facing left (negative scale) gives
            // (3, 4), facing right gives (-3, 4). ClimbingUp then flips the sprite after 0.125 s
            // to face the new direction.
            if (_rigidbody.transform.localScale.x < 0)
            {
                _rigidbody.velocity = new Vector2(3, 4);
            }
            else
            {
                _rigidbody.velocity = new Vector2(-3, 4);
            }
        }
        if (_isTackle && !_isDying)//investida
        {
            // Tackle runs at 4.3 toward the facing for 0.08 s; a scale x of exactly 0 leaves
            // velocity as it is.
            if (_rigidbody.transform.localScale.x < 0)
            {
                _rigidbody.velocity = new Vector2(-4.3f, _rigidbody.velocity.y);
            }
            else if (_rigidbody.transform.localScale.x > 0)
            {
                _rigidbody.velocity = new Vector2(4.3f, _rigidbody.velocity.y);
            }
        }
    }

    /// <summary>
    /// Runs after Update. It feeds input, ground contact and vertical velocity to the animator,
    /// then reads state tags back into flags. _isAttacking, _creatingMagic and _isRecovering are
    /// rewritten from these tags every frame, so handlers that check them only see an action once
    /// its animation state is active.
    /// </summary>
    private void LateUpdate()//Ãºltima atualizaÃ§Ã£o do frame
    {
        // ExitIdle is true exactly when there is no movement input.
        _animator.SetBool("ExitIdle", _movement == Vector2.zero);
        _animator.SetBool("isGrounded", _isGrounded);

        _animator.SetFloat("VerticalVelocity", _rigidbody.velocity.y);

        if (_animator.GetCurrentAnimatorStateInfo(0).IsTag("Attack") || _animator.GetCurrentAnimatorStateInfo(0).IsTag("AttackStrong"))
        {
            _isAttacking = true;
        }
        else
        {
            _isAttacking = false;
        }

        if (_animator.GetCurrentAnimatorStateInfo(0).IsTag("Magic"))
        {
            _creatingMagic = true;
        }
        else
        {
            _creatingMagic = false;
        }

        //recuperaÃ§Ã£o
        if (_animator.GetCurrentAnimatorStateInfo(0).IsTag("Recovery"))
        {
            // The Recovery tag shows the recovering effect. Because _isRecovering is rewritten
            // here every frame, the true set by HealingMagicAction holds only until the next
            // LateUpdate, unless the animator is in a Recovery-tagged state.
            recovering.SetActive(true);
            _isRecovering = true;
        }
        else
        {
            _isRecovering = false;
            recovering.SetActive(false);
        }

        //tempo idle longo
        if (_animator.GetCurrentAnimatorStateInfo(0).IsTag("Idle"))
        {
            // Idle time accumulates while the Idle tag is active, and the minimap is only allowed
            // in that state. With longIdleTime 5, LongIdle is triggered on every frame from about
            // 5 s of idle onward, until the state changes and the timer resets to 0.
            _longIdleTimer += Time.deltaTime;
            _canMiniMap = true;
            if (_longIdleTimer >= longIdleTime)
            {
                _animator.SetTrigger("LongIdle");
            }
        }
        else
        {
            _longIdleTimer = 0;
            _canMiniMap = false;
        }
    }

    //proteÃ§Ã£o ataque
    public void DontAttack()
    {
        // _tired blocks attack, strong attack, tackle and shield, and Update hides the shield
        // while it holds.
        _tired = true;
    }

    public void CanAttack()
    {
        _tired = false;
    }

    //magia
    public void NoMagic()
    {
        // Blocks tackle, healing, red and blue magic; teleport and shadow do not check it.
        _noMagic = true;
    }

    public void UseMagic()
    {
        _noMagic = false;
    }

    //reposicionar player
    public void Position(Vector2 vector)
    {
        // Moves the transform directly; the Rigidbody2D velocity is left as it was.
        transform.position = vector;
    }

    //animaÃ§Ã£o mudanÃ§a de background
    public void ChangingStage()
    {
        _changingStage = true;
    }

    //saida mudanÃ§a de background
    public void StartingStage()
    {
        _changingStage = false;
    }

    //trava de recuperaÃ§Ã£o souls
    public void CanRecoverSouls(int amount)
    {
        // Unlocks soul-to-mana conversion with the given count; DontRecoverSouls also updates the
        // count but locks the action.
        _souls = amount;
        _canSouls = true;
    }

    //liberar recuperaÃ§Ã£o souls
    public void DontRecoverSouls(int amount)
    {
        _souls = amount;
        _canSouls = false;
    }

    //guardando estado do item
    public void DontUseItem(Vector3 items)
    {
        _recovery = false;
        _items = items;
    }

    //checagem de upgrades
    //stamina
    public void BootsMaster(int amount)
    {
        // Codes 1 to 5 unlock run, double jump, teleport, climb and shadow in turn, record the
        // code in _bootsState and update the icon. Codes 11 to 15 clear every other ability and
        // leave the one matching the last digit untouched. 16 clears teleport and shadow and
        // updates the icon. Codes 11 to 16 leave _bootsState unchanged, and any other value does
        // nothing. Example: 13 then 4 keeps teleport as it was, clears run, jump, climb and
        // shadow, then enables climb.
        if (amount == 11)
        {
            _canJump = false;
            _canTeleport = false;
            _canClimb = false;
            _canShadow = false;
        }
        if (amount == 12)
        {
            _canRun = false;
            _canTeleport = false;
            _canClimb = false;
            _canShadow = false;
        }
        if (amount == 13)
        {
            _canRun = false;
            _canJump = false;
            _canClimb = false;
            _canShadow = false;
        }
        if (amount == 14)
        {
            _canRun = false;
            _canJump = false;
            _canTeleport = false;
            _canShadow = false;
        }
        if (amount == 15)
        {
            _canRun = false;
            _canJump = false;
            _canTeleport = false;
            _canClimb = false;
        }
        if (amount == 16)
        {
            _canTeleport = false;
            _canShadow = false;
            gameObject.SendMessageUpwards("BootsMasterIcon", amount);
        }
        if (amount == 1)
        {
            _canRun = true;
            _bootsState = amount;
            gameObject.SendMessageUpwards("BootsMasterIcon", amount);
        }
        if (amount == 2)
        {
            _canJump = true;
            _bootsState = amount;
            gameObject.SendMessageUpwards("BootsMasterIcon", amount);
        }
        if (amount == 3)
        {
            _canTeleport = true;
            _bootsState = amount;
            gameObject.SendMessageUpwards("BootsMasterIcon", amount);
        }
        if (amount == 4)
        {
            _canClimb = true;
            _bootsState = amount;
            gameObject.SendMessageUpwards("BootsMasterIcon", amount);
        }
        if (amount == 5)
        {
            _canShadow = true;
            _bootsState = amount;
            gameObject.SendMessageUpwards("BootsMasterIcon", amount);
        }
    }

    //Necklace
    public void MagicMasterNecklace(int amount)
    {
        // Both levels mark the necklace as owned, but only level 1 sets _magicCure, which
        // HealingMagicAction needs in order to heal; other values change nothing.
        if (amount == 1)
        {
            _magicCure = true;
            _magicNeck = amount;
            _magicSelect.x = 1;
        }
        if (amount == 2)
        {
            _magicNeck = amount;
            _magicSelect.x = 1;
        }
    }

    //Blue
    public void MagicMasterBlue(int amount)
    {
        // 0 turns both blue spells off without touching _magicBlue, the marker or the icon. 1
        // selects tornado and 2 selects ice, one at a time, each recording the level and marking
        // blue as owned.
        if (amount == 0)
        {
            _magicTornado = false;
            _magicIce = false;
        }
        if (amount == 1)
        {
            _magicTornado = true;
            _magicIce = false;
            _magicBlue = amount;
            _magicSelect.y = 1;
            gameObject.SendMessageUpwards("BlueMagicIcon", amount);
        }
        if (amount == 2)
        {
            _magicIce = true;
            _magicTornado = false;
            _magicBlue = amount;
            _magicSelect.y = 1;
            gameObject.SendMessageUpwards("BlueMagicIcon", amount);
        }

    }

    //Red
    public void MagicMasterRed(int amount)
    {
        // 10 turns both red spells off and updates the icon without clearing the recorded level. 1
        // selects fire and 2 selects explosion, one at a time. Values other than 1, 2 and 10
        // change nothing.
        if(amount == 10)
        {
            _magicFire = false;
            _magicExplosion = false;
            gameObject.SendMessageUpwards("RedMagicIcon", amount);
        }
        if(amount == 1)
        {
            _magicFire = true;
            _magicExplosion = false;
            _magicRed = amount;
            _magicSelect.z = 1;
            gameObject.SendMessageUpwards("RedMagicIcon", amount);
        }
        if(amount == 2)
        {
            _magicExplosion = true;
            _magicFire = false;
            _magicRed = amount;
            _magicSelect.z = 1;
            gameObject.SendMessageUpwards("RedMagicIcon", amount);
        }
    }

    //Controle
    public void ControllerMaster(int amount)
    {
        // Writes the static selector, which only reaches padSelector at the next Start.
        _padSelector = amount;
    }

    public void RecoveryBonefire()
    {
        // Plays the Recovery animation; LateUpdate then drives _isRecovering and the effect from
        // that state's tag.
        _animator.SetTrigger("Recovery");
    }

    public void ObjectCapturing()
    {
        // Spawns the capture effect as a child at the player's position through
        // DeactiveGameObject.
        StartCoroutine("DeactiveGameObject");
    }

    public void SoulCapturing()
    {
        StartCoroutine("SoulEffectCapturing");
    }

    //funÃ§Ã£o de knock back
    public void KnockBack(float force, Vector2 pos)
    {
        _knockBackVelocity = force;
        _isKnockBack = true;
        if (gameObject.transform.position.x >= pos.x)
        {
            _isKnockBackRight = true;
            // KnockBackLeft and KnockBackRight have the same timing and clear the same flags.
            // Example: player at x 2 and source at x 1 sets _isKnockBackRight and pushes right.
            StartCoroutine("KnockBackLeft");
        }
        else if (gameObject.transform.position.x < pos.x)
        {
            _isKnockBackLeft = true;
            StartCoroutine("KnockBackRight");
        }
    }

    //geraÃ§Ã£o de poeira
    public void DustParticle()
    {
        dustPosition = new Vector2(gameObject.transform.position.x, gameObject.transform.position.y);
        // Spawns only while grounded, parented to the player at the ground check point so it
        // follows the character.
        if (dustParticle != null && _isGrounded)
        {
            Instantiate(dustParticle, new Vector2(groundCheck.position.x, groundCheck.position.y + 0f), Quaternion.identity, transform);
            dustParticle.SetActive(true);
        }
    }

    //poeira de caminhada
    public void DustWalk()
    {
        dustPosition = new Vector2(gameObject.transform.position.x, gameObject.transform.position.y);
        if (dustWalk != null && _isGrounded)
        {
            Instantiate(dustWalk, new Vector2(groundCheck.position.x, groundCheck.position.y + 0f), Quaternion.identity, transform);
            dustWalk.SetActive(true);
        }
    }

    //poeira de escalar
    public void DustClimbing()
    {
        dustPosition = new Vector2(gameObject.transform.position.x, gameObject.transform.position.y);
        // Rotates the dust 90 degrees one way or the other by facing so it lies along the wall;
        // nothing spawns away from a wall or at scale x 0.
        if (dustClimb != null && _isWall && _rigidbody.transform.localScale.x > 0)
        {
            Instantiate(dustClimb, new Vector2(wallCheck.position.x, wallCheck.position.y + 0f), Quaternion.Euler(0, 0, 90), transform);
            dustClimb.SetActive(true);
        }
        else if (dustClimb != null && _isWall && _rigidbody.transform.localScale.x < 0)
        {
            Instantiate(dustClimb, new Vector2(wallCheck.position.x, wallCheck.position.y + 0f), Quaternion.Euler(0, 0, -90), transform);
            dustClimb.SetActive(true);
        }
    }

    //efeito de ataque
    public void AttackEfffect()
    {
        // Places the slash 0.05 ahead of the ground check toward the facing and 0.3 above it; as a
        // child it moves with the player.
        if(attackEffect != null)
        {
            if(_rigidbody.transform.localScale.x < 0)
            {
                Instantiate(attackEffect, new Vector2(groundCheck.position.x - 0.05f, groundCheck.position.y + 0.3f), Quaternion.identity, transform);
            }

            if(_rigidbody.transform.localScale.x > 0)
            {
                Instantiate(attackEffect, new Vector2(groundCheck.position.x + 0.05f, groundCheck.position.y + 0.3f), Quaternion.identity, transform);
            }
        }
    }

    //efeito de ataque forte
    public void AttackStrongEfffect()
    {
        if (attackStrongEffect != null)
        {
            if (_rigidbody.transform.localScale.x < 0)
            {
                Instantiate(attackStrongEffect, new Vector2(groundCheck.position.x - 0.05f, groundCheck.position.y + 0.3f), Quaternion.identity, transform);
            }

            if (_rigidbody.transform.localScale.x > 0)
            {
                Instantiate(attackStrongEffect, new Vector2(groundCheck.position.x + 0.05f, groundCheck.position.y + 0.3f), Quaternion.identity, transform);
            }
        }
    }

    public void MiniMapActive()
    {
        miniMap.SetActive(true);
    }

    public void MiniMapDeactive()
    {
        miniMap.SetActive(false);
    }

    public void ResumingGame()
    {
        _canMiniMap = true;
    }

    /// <summary>
    /// Enters shadow form. It plays sound 8, tints the sprite black at 40 percent alpha, hides the
    /// shadow projection and starts the 1 s Shadowing lockout that ShadowAction checks.
    /// </summary>
    public void Blinding()//entrar na sombra
    {
        _inShadow = true;
        gameObject.SendMessageUpwards("SoundDamage", 8);
        _renderer.color = new Color(0f, 0f, 0f, 0.4f);
        shadowProjection.SetActive(false);
        StartCoroutine("Shadowing");
    }

    public void Sighting()//sair da sombra
    {
        // Leaves shadow form with the same sound and lockout as Blinding and an opaque white tint.
        _inShadow = false;
        gameObject.SendMessageUpwards("SoundDamage", 8);
        _renderer.color = new Color(1f, 1f, 1f, 1f);
        StartCoroutine("Shadowing");
    }

    public void OnPlatforming(Vector2 amount)//plataforma
    {
        // Riding only starts with no horizontal input; later calls refresh the stored velocity
        // while the player keeps still.
        if (horizontalInput == 0)
        {
            _platformVelocity = amount;
            _onPlatform = true;
        }
    }

    public void OnPlatformingExit()//inverso
    {
        _onPlatform = false;
    }

    IEnumerator DeactiveGameObject()
    {
        Instantiate(objectCapture, gameObject.transform.position, Quaternion.identity, transform);
       
        yield return new WaitForSeconds(2f);
    }

    IEnumerator SoulEffectCapturing()
    {
        Instantiate(soulCapturing, gameObject.transform.position, Quaternion.identity, transform);

        yield return new WaitForSeconds(2.5f);
    }

    //fornecendo dados de salvamento
    public Vector2 GetPlayerPosition()
    {
        // Returns the transform position reduced to x and y.
        return gameObject.transform.position;
    }

    public bool GetIsDying()
    {
        return _isDying;
    }

    public bool GetInShadow()
    {
        return _inShadow;
    }

    public bool GetCanMiniMap()
    {
        return _canMiniMap;
    }

    public bool GetOnGuard()
    {
        return _onGuard;
    }

    public float GetVerticalInput()
    {
        return verticalInput;
    }

    public float GetHorizontalInput()
    {
        return horizontalInput;
    }

    public void SetCanMiniMap(bool state)
    {
        _canMiniMap = state;
    }

    public void SetOnGuard(bool state)
    {
        _onGuard = state;
    }

    public void SetPlayerPosition(Vector2 position)
    {
        gameObject.transform.position = position;
    }

    /// <summary>
    /// Gameplay input is live only while the component is enabled.
    /// </summary>
    private void OnEnable()
    {
        controls.Gameplay.Enable();
    }

    private void OnDisable()
    {
        controls.Gameplay.Disable();
    }

    /// <summary>
    /// Keeps the dash flag for 0.7 s, then ends the Teleport animation bool and hides the effect;
    /// TeleportAction refuses while the flag holds.
    /// </summary>
    IEnumerator Teleporting()
    {
        _isTeleporting = true;
        teleport.SetActive(true);

        yield return new WaitForSeconds(0.7f);

        _animator.SetBool("Teleport", false);
        teleport.SetActive(false);

        _isTeleporting = false;
    }

    IEnumerator DeactiveBool(bool off)
    {
        yield return new WaitForSeconds(1f);
        // Clears the 1 s cast cooldown that every cast handler and ShadowAction check.
        _isMagic = false;
    }

    /// <summary>
    /// Opens the strong-attack window from 0.46 s to 0.92 s after a normal attack.
    /// </summary>
    IEnumerator Combo()
    {
        yield return new WaitForSeconds(0.46f);
        _waitAttack = true;

        yield return new WaitForSeconds(0.46f);
        _waitAttack = false;
    }

    /// <summary>
    /// Double jump: the climbing animation bool and the jump effect show while the 0.125 s upward
    /// push lasts; the effect hides 0.4 s after that.
    /// </summary>
    IEnumerator EffectJump()
    {
        _animator.SetBool("IsClimbing", true);
        effectJump.SetActive(true);
        _isDoubleJump = true;

        yield return new WaitForSeconds(0.125f);
        _isDoubleJump = false;
        _animator.SetBool("IsClimbing", false);

        yield return new WaitForSeconds(0.4f);
        effectJump.SetActive(false);
    }

    /// <summary>
    /// Ends the climb kick after 0.125 s and turns the sprite toward the direction of travel; Flip
    /// does nothing if an attack is playing at that moment.
    /// </summary>
    IEnumerator ClimbingUp()
    {
        yield return new WaitForSeconds(0.125f);
        _isClimbing = false;

        Flip();
        _animator.SetBool("IsClimbing", false);
    }

    /// <summary>
    /// Five seconds of invincibility, announced through SendMessageUpwards at start and end;
    /// ShieldAction refuses while it lasts.
    /// </summary>
    IEnumerator MagicShield()
    {
        _magicShield = true;
        gameObject.SendMessageUpwards("IsInvincible", true);

        yield return new WaitForSeconds(5f);

        _magicShield = false;
        gameObject.SendMessageUpwards("IsInvincible", false);
    }

    IEnumerator KnockBackLeft()
    {
        yield return new WaitForSeconds(0.1f);

        _isKnockBackLeft = false;
        _isKnockBackRight = false;

        yield return new WaitForSeconds(0.1f);

        _isKnockBack = false;
    }

    IEnumerator KnockBackRight()
    {
        yield return new WaitForSeconds(0.1f);

        _isKnockBackRight = false;
        _isKnockBackLeft = false;

        yield return new WaitForSeconds(0.1f);

        _isKnockBack = false;
    }

    /// <summary>
    /// Clears _isRecovering after 1 s; LateUpdate also rewrites it every frame from the Recovery
    /// tag.
    /// </summary>
    IEnumerator RecoveryMagic()
    {
        yield return new WaitForSeconds(1f);
        _isRecovering = false;
    }

    /// <summary>
    /// Shows the recovering effect, then waits 0.5 s. If DontRecoveryManaAction has not cleared
    /// _isRecoveringSouls by then, meaning the button is still held, souls are converted; otherwise
    /// that step is skipped.
    /// </summary>
    IEnumerator RecoverySouls()
    {
        Instantiate(recoveringSouls, gameObject.transform.position, Quaternion.identity, transform);

        if (!_effectSouls && !_soulTrigger)
        {
            _isRecoveringSouls = false;
            _effectSouls = false;
            StopCoroutine("RecoverySouls");
        }

        yield return new WaitForSeconds(0.5f);
        // _soulTrigger blocks a new RecoveryManaAction until this routine ends 1 s later.
        _soulTrigger = true;

        if (_isRecoveringSouls)
        {
            Instantiate(soulCapturing, gameObject.transform.position, Quaternion.identity, transform);

            _animator.SetTrigger("RecoveringSouls");
            gameObject.SendMessageUpwards("SoundDamage", 12);
            _soulStopping = true;

            _renderer.color = Color.magenta;
            StartCoroutine("NormalizeColor");

            // Converts at most 100 souls: 250 souls give 100 mana and remove 100, and 40 souls
            // give and remove 40. _souls itself is not lowered here; it only changes when
            // CanRecoverSouls or DontRecoverSouls pass a new count.
            if (_souls >= 100)
            {
                gameObject.SendMessageUpwards("AddMana", 100);
                gameObject.SendMessageUpwards("TakeSouls", 100);
            }
            else if (_souls < 100)
            {
                gameObject.SendMessageUpwards("AddMana", _souls);
                gameObject.SendMessageUpwards("TakeSouls", _souls);
            }
        }

        // All soul flags clear 1.5 s after the press, releasing the standstill held by
        // _soulStopping.
        yield return new WaitForSeconds(1f);
        _isRecoveringSouls = false;
        _effectSouls = false;
        _soulTrigger = false;
        _soulStopping = false;
    }

    /// <summary>
    /// _isTackle drives the 4.3 push for 0.08 s; _isTackling blocks another tackle for 0.5 s in
    /// all.
    /// </summary>
    IEnumerator Tackle()
    {
        yield return new WaitForSeconds(0.08f);
        _isTackle = false;

        yield return new WaitForSeconds(0.42f);
        _isTackling = false;
    }

    IEnumerator IsAttacking()
    {
        // Resets the isAttacking animator bool 0.517 s after an attack press.
        yield return new WaitForSeconds(0.517f);
        _animator.SetBool("isAttacking", false);
    }

    IEnumerator IsMagician()
    {
        yield return new WaitForSeconds(0.517f);
        _animator.SetBool("isMagic", false);
    }

    public IEnumerator NormalizeColor()
    {
        // Restores plain white 0.25 s later, whatever tint was set.
        yield return new WaitForSeconds(0.25f);
        _renderer.color = Color.white;
    }

    IEnumerator LookingUp()
    {
        yield return new WaitForSeconds(0.8f);
        _canLookUp = true;
    }

    /// <summary>
    /// The guard lasts _parryingTime, and _isParrying stays set 1 s longer, so the next parry can
    /// start _parryingTime + 1 s after the press. Example: 0.3 gives a 1.3 s cycle.
    /// </summary>
    IEnumerator ParryingShield()
    {
        yield return new WaitForSeconds(_parryingTime);
        _animator.SetBool("OnGuard", false);
        _onGuard = false;
        shield.SetActive(false);
        yield return new WaitForSeconds(1f);
        _isParrying = false;
    }

    IEnumerator Shadowing()
    {
        // 1 s lockout between entering and leaving shadow.
        _shadowing = true;
        yield return new WaitForSeconds(1f);
        _animator.SetBool("isMagic", false);
        _shadowing = false;
    }

    //aÃ§Ãµes
    private void JumpAction()
    {
        // The three checks run in order on one press. The ground jump and the two air moves
        // exclude each other through _isGrounded, but a press in the air next to a wall can start
        // both double jump and climb when both are unlocked. Resetting _isJumping here re-arms the
        // double jump.
        if (_isGrounded && !_isRecovering && !_isHurt)
        {
            _rigidbody.AddForce(Vector2.up * jumpForce, ForceMode2D.Impulse);
            _isJumping = false;
            _onPlatform = false;
            gameObject.SendMessageUpwards("SoundDamage", 1);
        }

        //dupla pulada
        if (!_isGrounded && !_isRecovering && _canJump && !_isDoubleJump && !_isJumping && !_isHurt)
        {
            // Stays true until the next ground jump, so only one double jump is allowed between
            // ground jumps.
            _isJumping = true;
            StartCoroutine("EffectJump");
            _onPlatform = false;
            gameObject.SendMessageUpwards("SoundDamage", 1);
        }

        //escalar
        if (!_isGrounded && _isWall && !_isRecovering && _canClimb && !_isAttacking && !_isClimbing && !_isHurt)
        {
            // The climb needs a wall contact while airborne and the climb upgrade; ClimbingUp ends
            // it after 0.125 s.
            _isClimbing = true;
            _animator.SetBool("IsClimbing", true);
            StartCoroutine("ClimbingUp");
            _onPlatform = false;
            gameObject.SendMessageUpwards("SoundDamage", 1);
        }
    }

    private void TeleportAction()
    {
        //teletransporte
        if (!_isRecovering && _canTeleport && !_isTeleporting && !_isFloating && !_onGuard && !_isAttacking && !_isHurt)
        {
            // A teleport started in the air sets _isFloating, which blocks another until the
            // ground check clears it, so only one air dash is allowed per airtime.
            if (!_isGrounded)
            {
                _isFloating = true;
            }

            _animator.SetBool("LookingUp", false);
            _animator.SetBool("Crouch", false);
            _lookingUp = false;
            _crouch = false;
            _onPlatform = false;
            _animator.SetBool("Teleport", true);
            StartCoroutine("Teleporting");
        }
    }

    private void RecoveryManaAction()
    {
        //capturando souls
        if (!_isAttacking && !_onGuard && !_isRecoveringSouls && _canSouls && !_soulTrigger && !_inShadow)
        {
            // Held-button soul capture. It needs CanRecoverSouls to have unlocked it and no
            // routine still running. Releasing the button calls DontRecoveryManaAction, which
            // cancels the conversion if the release comes within the 0.5 s wait.
            _animator.SetBool("LookingUp", false);
            _animator.SetBool("Crouch", false);
            _lookingUp = false;
            _crouch = false;
            _isRecoveringSouls = true;
            _effectSouls = true;
            StartCoroutine("RecoverySouls");
        }
    }

    private void DontRecoveryManaAction()
    {
        if (!_isAttacking && !_onGuard && _isRecoveringSouls && _canSouls)
        {
            _isRecoveringSouls = false;
            _effectSouls = false;
        }
    }

    private void AttackAction()
    {
        //ataque
        if (!_isAttacking && !_onGuard && !_tired && !_isRecovering && !_waitAttack && !_isHurt && !_inShadow && !_lookingUp && !_crouch)
        {
            _animator.SetBool("LookingUp", false);
            _animator.SetBool("Crouch", false);
            _lookingUp = false;
            _crouch = false;
            _animator.SetTrigger("Attack");
            _animator.SetBool("isAttacking", true);
            StartCoroutine("IsAttacking");
            // Combo opens the strong-attack window; a press inside it goes to AttackActionStrong,
            // and AttackAction refuses it.
            StartCoroutine("Combo");
            gameObject.SendMessageUpwards("EnergyQuite");
            // Sends EnergyQuite, then spends _energyWaste energy.
            gameObject.SendMessageUpwards("TakeEnergy", _energyWaste);
        }
    }

    private void RunAction()
    {
        // Run shares the attack button: a press on the ground sets speed 2 and a release anywhere
        // sets 1.5, both only once run is unlocked.
        if (_isGrounded && _canRun)
        {
            speed = 2;
            _animator.SetBool("Run", true);
        }
    }

    private void DontRunAction()
    {
        //espera do input do trigger
        if (_canRun)
        {
            speed = 1.5f;
            _animator.SetBool("Run", false);
        }
    }

    private void AttackActionStrong()
    {
        //ataque forte
        if (!_isAttacking && !_onGuard && !_tired && !_isRecovering && _waitAttack && !_isHurt && !_inShadow && !_lookingUp && !_crouch)
        {
            _animator.SetBool("LookingUp", false);
            _animator.SetBool("Crouch", false);
            _lookingUp = false;
            _crouch = false;
            // Closing the window means a further strong attack needs another normal attack first.
            _waitAttack = false;
            _animator.SetTrigger("AttackStrong");
            _animator.SetBool("isAttacking", true);
            StartCoroutine("IsAttacking");
            gameObject.SendMessageUpwards("EnergyQuite");
            gameObject.SendMessageUpwards("TakeEnergy", _energyWaste);
        }
    }

    private void TackleAction()
    {
        //investida
        if (!_isAttacking && !_onGuard && !_tired && !_isRecovering && !_isTackle && _isGrounded && !_isTackling && !_noMagic && !_lookingUp && _canCrouch && !_isHurt && !_inShadow)
        {
            // Needs ground contact, no crouch pose (_canCrouch), no look-up and magic allowed;
            // costs double energy and 10 mana.
            _animator.SetTrigger("Tackle");
            _isTackle = true;
            _isTackling = true;
            _onPlatform = false;
            gameObject.SendMessageUpwards("SoundDamage", 14);
            gameObject.SendMessageUpwards("EnergyQuite");
            StartCoroutine("Tackle");
            gameObject.SendMessageUpwards("TakeEnergy", _energyWaste * 2);
            gameObject.SendMessageUpwards("TakeMana", 10f);
        }
    }

    private void ShieldAction()
    {
        //defesa
        if (!_isAttacking && _isGrounded && !_magicShield && !_tired && !_isRecovering && !_isParrying && !_inShadow)
        {
            // Raises the guard and shield together; ParryingShield lowers them after
            // _parryingTime.
            _animator.SetBool("OnGuard", true);
            gameObject.SendMessageUpwards("EnergyQuite");
            StartCoroutine("ParryingShield");
            _onGuard = true;
            _isParrying = true;
            shield.SetActive(true);
        }
    }

    private void HealingMagicAction()
    {
        // Requires the necklace marker. Without _magicCure the gate still sets _isRecovering and
        // clears the poses, but nothing is cast.
        if (!_isAttacking && !_onGuard && !_noMagic && !_isMagic && !_isRecovering && _magicSelect.x > 0f && !_isHurt)
        {
            _isRecovering = true;
            _animator.SetBool("LookingUp", false);
            _animator.SetBool("Crouch", false);
            _lookingUp = false;
            _crouch = false;

            //verde
            if (_magicCure)
            {
                StartCoroutine("RecoveryMagic");
                _animator.SetTrigger("Recovery");
                // Heals 50 for 100 mana and tints green for 0.25 s.
                gameObject.SendMessageUpwards("AddHealth", 50f);
                gameObject.SendMessageUpwards("TakeMana", 100f);
                _renderer.color = Color.green;
                StartCoroutine("NormalizeColor");
            }
        }
    }

    private void RedMagicAction()
    {
        if (!_isAttacking && !_onGuard && !_noMagic && !_isMagic && !_isRecovering && _magicSelect.z > 0f && !_isHurt && !_inShadow)
        {
            _animator.SetBool("LookingUp", false);
            _animator.SetBool("Crouch", false);
            _lookingUp = false;
            _crouch = false;
            _animator.SetTrigger("Magic");
            _animator.SetBool("isMagic", true);
            StartCoroutine("IsMagician");
            gameObject.SendMessageUpwards("SoundDamage", 8);

            //vermelho
            if (_magicFire)
            {
                // MagicMasterRed selects fire and explosion exclusively, so at most one of these
                // branches runs; each sets the 1 s cast cooldown.
                _isMagic = true;
                StartCoroutine("DeactiveBool", _isMagic);
                
                // Each spell passes its own code to IceThrow.Shoot: 1 for fire, 4 for explosion, 3
                // for tornado, 2 for ice, 99 for shadow.
                throwIce.Shoot(1);
                
                gameObject.SendMessageUpwards("TakeMana", 40f);
                _renderer.color = Color.red;
                StartCoroutine("NormalizeColor");
            }

            //amarelo
            if (_magicExplosion)
            {
                _isMagic = true;
                StartCoroutine("DeactiveBool", _isMagic);
                
                throwIce.Shoot(4);
                
                gameObject.SendMessageUpwards("TakeMana", 50f);
                _renderer.color = Color.red;
                StartCoroutine("NormalizeColor");
            }
        }
    }

    //azul
    private void BlueMagicAction()
    {
        // Unlike red, the cast animation and the 1 s cooldown start even when no blue spell is
        // selected, as after MagicMasterBlue(0).
        if (!_isAttacking && !_onGuard && !_noMagic && !_isMagic && !_isRecovering && _magicSelect.y > 0f && !_isHurt && !_inShadow)
        {
            _animator.SetBool("LookingUp", false);
            _animator.SetBool("Crouch", false);
            _lookingUp = false;
            _crouch = false;
            _animator.SetTrigger("Magic");
            _animator.SetBool("isMagic", true);
            StartCoroutine("IsMagician");
            _isMagic = true;
            StartCoroutine("DeactiveBool", _isMagic);
            gameObject.SendMessageUpwards("SoundDamage", 8);

            //azul
            if (_magicTornado)
            {
                // Tornado costs 20 mana and tints gray; ice costs 40 mana and tints cyan.
                throwIce.Shoot(3);
                gameObject.SendMessageUpwards("TakeMana", 20f);
                _renderer.color = Color.gray;
                StartCoroutine("NormalizeColor");
            }

            //Branco
            if (_magicIce)
            {
                throwIce.Shoot(2);
                gameObject.SendMessageUpwards("TakeMana", 40f);
                _renderer.color = Color.cyan;
                StartCoroutine("NormalizeColor");
            }
        }
    }

    //entrar e sair da sombra
    private void ShadowAction()
    {
        // The two checks form one toggle. Entering shadow starts the Shadowing lockout, whose
        // _shadowing flag makes the second check fail on the same press.
        if (!_isRecovering && _canShadow && !_inShadow && !_isMagic && !_onGuard && !_isAttacking && !_isHurt && !_shadowing)
        {
            throwIce.Shoot(99);
            _animator.SetTrigger("Magic");
            _animator.SetBool("isMagic", true);
            Blinding();
        }

        if (!_isRecovering && _canShadow && _inShadow && !_isMagic && !_onGuard && !_isAttacking && !_isHurt && !_shadowing)
        {
            throwIce.Shoot(99);
            _animator.SetTrigger("Magic");
            _animator.SetBool("isMagic", true);
            Sighting();
        }
    }

    private void Flip()//virar
    {
        // Refuses while attacking. Turning negates localScale.x, and every directional velocity
        // and effect reads that sign.
        if (!_isAttacking)
        {
            _facingRight = !_facingRight;

            float localScaleX = transform.localScale.x;
            localScaleX = localScaleX * -1;
            transform.localScale = new Vector3(localScaleX, transform.localScale.y, transform.localScale.z);
        }
    }

    //save System
    public void SavePlayer()
    {
        // Copies upgrade state from this and sibling components into the public fields, then hands
        // the whole component to SaveSystem; the fields have to be filled before that call.
        magicSave = _magicSelect;
        magicMasterBlue = _magicBlue;
        magicMasterRed = _magicRed;
        magicMasterNeck = _magicNeck;
        bootsSave = _bootsState;
        soulsSave = gameObject.GetComponent<CatchSouls>()._soulCatch;
        silverKey = gameObject.GetComponent<Items>()._keySilver;
        goldKey = gameObject.GetComponent<Items>()._keyGold;
        leafSelector = gameObject.GetComponent<PlayerHealth>().leafSelector;
        protectionLeaf = gameObject.GetComponent<PlayerHealth>().protection;
        miniMapSave = gameObject.GetComponent<Items>().miniMapState;
        swordState = gameObject.GetComponent<PlayerAttack>().swordUp;
        SaveSystem.SavePlayer(this);
    }

    public void LoadPlayer()
    {
        PlayerData data = SaveSystem.LoadPlayer();
        LevelData dataLevel = SaveSystem.LoadLevel();

        // Restores only when the saved level name matches this scene's level field; otherwise
        // nothing changes.
        if (level == dataLevel.level)
        {
            Vector3 position;
            position.x = data.position[0];
            position.y = data.position[1];
            position.z = data.position[2];
            // Places the player 0.4 left of the saved x.
            transform.position = new Vector3(position.x - 0.4f, position.y, position.z);

            Vector3 magic;
            magic.x = data.magic[0];
            magic.y = data.magic[1];
            magic.z = data.magic[2];
            _magicSelect = magic;

            //upgrades
            BootsMaster(data.boots);
            // Replays each saved upgrade code through its setter so flags, markers and icons
            // match. Boots only get the one saved code from 1 to 5, so only that boots ability is
            // re-enabled.
            MagicMasterBlue(data.magicMasterBlue);
            MagicMasterRed(data.magicMasterRed);
            MagicMasterNecklace(data.magicMasterNeck);

            //Leaf
            gameObject.SendMessageUpwards("AddHealth", 100);
            // Health, energy and mana are refilled by 100 each; leaf protection, souls and keys
            // come from the save.
            FindObjectOfType<PlayerHealth>().SpiritsProtection(data.leafProtection, data.leafSelector);

            gameObject.SendMessageUpwards("AddEnergy", 100);
            gameObject.SendMessageUpwards("AddMana", 100);
            gameObject.SendMessageUpwards("SoulsSaves", data.souls);

            FindObjectOfType<Items>().KeySaves(data.silverKey, data.goldenKey);

            if (data.minimap)
            {
                gameObject.SendMessageUpwards("MiniMapCatch");
            }
            if (data.sword)
            {
                gameObject.SendMessageUpwards("AddEffectDamage");
            }
            if (data.minimap)
            {
                gameObject.SendMessageUpwards("MiniMapCatch");
                FindObjectOfType<PauseGame>().MiniMapCatch();
            }

            // Level items are reloaded last, after player state is restored.
            FindObjectOfType<ObjectLevelsSpwan>().LoadItems();
        }
    }
}
