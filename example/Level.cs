/*
 * Builds the example scene entirely in code. Build calls the builders in a fixed order, and each
 * builder creates GameObjects, adds components and fills their fields by name through Fields.Set.
 * Set walks base types to find the field, converts mismatched primitives and throws
 * MissingFieldException on an unknown name. Clips and Panels then fill any AudioClip or GameObject
 * field still null, so they run after Set on the same component. Animator controllers are
 * assembled state by state, and their active keys switch named children such as HitBox. Pause
 * finds the HUD by name and Skeleton finds the player by tag, so Player must be built before both.
 */
using System.Reflection;
using Cinemachine;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// The host's scene data, built in code: each builder makes one object the way its prefab or scene
/// would hold it (components, children, references, serialized values, animator controller).
/// Builders run inside Host.Scene; a position is the centre of the object.
/// </summary>
public static class Level
{
    /// <summary>
    /// These are layer indices, not masks; a mask is built by shifting, so 1 &lt;&lt; GroundLayer =
    /// 1 &lt;&lt; 8 = 256 selects the ground layer alone.
    /// </summary>
    public const int GroundLayer = 8, PlayerLayer = 9, EnemyLayer = 10;
    /// <summary>The player's hurt collider (enemies' _hurtPlayerLayer) and shield (_shieldPlayer).</summary>
    public const int HurtPlayerLayer = 11, ShieldLayer = 12;

    /// <summary>
    /// Build calls this first so that every layer index used later already has a name.
    /// </summary>
    public static void Layers()
    {
        Host.SetLayerName(GroundLayer, "Ground");
        Host.SetLayerName(PlayerLayer, "Player");
        Host.SetLayerName(EnemyLayer, "Enemy");
        Host.SetLayerName(HurtPlayerLayer, "HurtPlayer");
        Host.SetLayerName(ShieldLayer, "Shield");
    }

    /// <summary>
    /// Gives an object with no components, used wherever a field only needs some prefab reference,
    /// such as an effect to spawn.
    /// </summary>
    public static GameObject Blank(string name) => Host.Prefab(name);

    public static GameObject Child(GameObject parent, string name, float x = 0, float y = 0)
    {
        var go = new GameObject(name);
        // The false keeps local coordinates, so the localPosition set next is relative to the
        // parent; GroundCheck at (0, -0.5) lands on the bottom edge of a 1-high box centred on the
        // player.
        go.transform.SetParent(parent.transform, false);
        go.transform.localPosition = new Vector3(x, y, 0);
        return go;
    }

    public static GameObject Inactive(GameObject parent, string name, float x = 0, float y = 0)
    {
        var go = Child(parent, name, x, y);
        // The child is made active and then switched off, so it starts hidden until code or an
        // animation key turns it on.
        go.SetActive(false);
        return go;
    }

    public static BoxCollider2D Box(GameObject go, float w, float h, bool trigger, float ox = 0)
    {
        var box = go.AddComponent<BoxCollider2D>();
        box.size = new Vector2(w, h);
        box.isTrigger = trigger;
        // Only the x offset is set, which pushes the box toward the facing side; the player's hit
        // box at 0.45 with width 0.6 spans x 0.15 to 0.75 from the centre.
        box.offset = new Vector2(ox, 0);
        return box;
    }

    /// <summary>
    /// The RectTransform goes on a plain child of the HUD, giving the health, energy and mana
    /// scripts a UI rectangle to size.
    /// </summary>
    public static RectTransform Bar(GameObject hud, string name) => Child(hud, name).AddComponent<RectTransform>();
    static TextMeshProUGUI Text(GameObject hud, string name) => Child(hud, name).AddComponent<TextMeshProUGUI>();

    // Every AudioClip field the script leaves empty gets a clip named after it.
    public static void Clips(MonoBehaviour c)
    {
        // Only null fields are replaced, so clips already passed through Set are kept; each new
        // clip takes the field's name. Private fields declared on a base class are not listed by
        // GetFields, so such clips stay empty.
        foreach (var f in Fields(c))
            if (f.FieldType == typeof(AudioClip) && f.GetValue(c) == null) f.SetValue(c, new AudioClip { name = f.Name });
    }

    // Menu panels, icons and buttons: every GameObject field left empty gets an inactive child.
    public static void Panels(MonoBehaviour c, GameObject parent)
    {
        // Each GameObject field still null gets its own hidden child of parent, named after the
        // field, so every panel or button reference points at a distinct object.
        foreach (var f in Fields(c))
            if (f.FieldType == typeof(GameObject) && f.GetValue(c) == null) f.SetValue(c, Inactive(parent, f.Name));
    }

    /// <summary>
    /// Returns public and non-public instance fields of the runtime type, including inherited
    /// public and protected ones.
    /// </summary>
    static FieldInfo[] Fields(object o) => o.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);

    public static GameObject Ground(float x, float y, float width, float height = 1f)
    {
        // The collider is solid, not a trigger, and the object carries both the Ground tag and the
        // ground layer that groundLayer masks select.
        var go = new GameObject("Ground") { tag = "Ground", layer = GroundLayer };
        go.transform.position = new Vector3(x, y, 0);
        Box(go, width, height, false);
        return go;
    }

    // ---- player ----------------------------------------------------------------------------

    public static GameObject Player(float x, float y)
    {
        // The HUD is a separate root object; the bars and texts hang under it, and Pause later
        // finds it by the name "HUD".
        var hud = new GameObject("HUD");
        var p = new GameObject("Player") { tag = "Player", layer = PlayerLayer };
        p.transform.position = new Vector3(x, y, 0);
        var body = p.AddComponent<Rigidbody2D>();
        body.freezeRotation = true;
        // A 0.4 by 1 solid box centred on the player puts its bottom at y - 0.5, where GroundCheck
        // sits.
        Box(p, 0.4f, 1f, false);
        p.AddComponent<SpriteRenderer>();
        p.AddComponent<AudioSource>();
        var animator = p.AddComponent<Animator>();

        var groundCheck = Child(p, "GroundCheck", 0, -0.5f);
        // At 0.25 the wall check sits just past the body's half width of 0.2; EffectPoint at 0.4
        // sits farther out.
        var wallCheck = Child(p, "WallCheck", 0.25f, 0);
        var effectPoint = Child(p, "EffectPoint", 0.4f, 0);
        var hurtBox = Child(p, "HurtBox");
        // The hurt collider matches the body's size but is a trigger on its own layer, so enemy
        // checks against HurtPlayerLayer find it apart from the body.
        hurtBox.tag = "Player"; hurtBox.layer = HurtPlayerLayer;
        Box(hurtBox, 0.4f, 1f, true);
        var shield = Inactive(p, "Shield");
        shield.tag = "Guard"; shield.layer = ShieldLayer;
        // The 0.2-wide shield at offset 0.25 covers x 0.15 to 0.35, just in front of the body.
        Box(shield, 0.2f, 1f, true, 0.25f);
        // Shown by the attack animations (keyed active); the collider reaches forward of the player.
        var hitBox = Inactive(p, "HitBox");
        // The child keeps the name "HitBox" because the attack states key that exact path through
        // transform.Find; renaming it stops those keys from toggling it.
        Box(hitBox, 0.6f, 0.6f, true, 0.45f);

        var magic = Child(p, "MagicMaster");
        Child(magic, "FirePoint", 0.5f, 0.1f);
        // Set names like "_grounPoint" must match the script's field spelling exactly, or Set
        // throws MissingFieldException; the spell prefabs come from the builders below.
        magic.AddComponent<IceThrow>().Set("flamePrefab", Flame(), "icePrefab", Ice(),
            "tornadoPrefab", Tornado(), "explosionPrefab", Explosion(), "shooter", p,
            "magicEffect", Blank("MagicEffect"), "_grounPoint", groundCheck.transform);

        // The soul pile left at death: an inactive template that CatchSouls copies.
        var pile = Inactive(p, "SoulsPlayer");
        pile.tag = "SoulPlayer";
        pile.AddComponent<CircleCollider2D>().Set("isTrigger", true, "radius", 0.3f);
        // The pile plays the same controller as a growing soul, so it starts in Grow and settles
        // into Idle.
        pile.AddComponent<Animator>().runtimeAnimatorController = SoulController();
        // The player reference is a public field, assigned directly rather than through Set.
        pile.AddComponent<SoulsPlayer>().player = p;

        // The dialogue is held on a hidden object and given in two languages, each with a single
        // sentence.
        var history = Inactive(p, "CatchHistory");
        history.AddComponent<DialogueTrigger>().Set(
            "dialogueEnglish", new Dialogue { name = "Souls", sentences = new[] { "Hold R to turn the souls you carry into mana." } },
            "dialogueSpanish", new Dialogue { name = "Almas", sentences = new[] { "Mantén R para convertir tus almas en maná." } });

        // PlayerHealth gets this object, and Pause later finds it under the HUD, so both scripts
        // share the same TimeController.
        var timeController = Child(hud, "TimeController");
        // Each name is followed by its value; the ground mask is 256, for layer 8 only, and the
        // level name matches the one given to LoadScenes in Pause.
        p.AddComponent<Player>().Set("speed", 1.5f, "groundCheckRadius", 0.1f, "wallCheckRadius", 0.1f, "jumpForce", 5f,
            "longIdleTime", 5f, "_parryingTime", 0.5f, "_energyWaste", 10f, "_manaWaste", 10f,
            "groundCheck", groundCheck.transform, "wallCheck", wallCheck.transform,
            "recovering", Inactive(p, "Recovering"), "recoveringSouls", Blank("RecoveringSouls"),
            "soulCapturing", Blank("SoulCapturing"), "objectCapture", Blank("ObjectCapture"),
            "effectJump", Inactive(p, "EffectJump"), "teleport", Inactive(p, "Teleport"),
            "dustParticle", Blank("DustParticle"), "dustWalk", Blank("DustWalk"), "dustClimb", Blank("DustClimb"),
            "attackEffect", Blank("AttackEffect"), "attackStrongEffect", Blank("AttackStrongEffect"),
            "shield", shield, "miniMap", Inactive(hud, "MiniMap"), "shadowProjection", Child(p, "ShadowProjection"),
            "groundLayer", (LayerMask)(1 << GroundLayer), "level", "Level1");
        // The hurtCollider is the trigger hurt box built above, not the body's solid box.
        p.AddComponent<PlayerHealth>().Set("totalHealth", 100f, "heartUI", Bar(hud, "Heart"),
            "timeController", timeController, "hurt", Blank("Hurt"), "hurtCollider", hurtBox,
            "heartSound", Inactive(hud, "HeartSound"), "heartEffect", Inactive(hud, "HeartEffect"));
        p.AddComponent<EnergyBar>().Set("totalEnergy", 100f, "energyRecovery", 0.05f, "energyUI", Bar(hud, "Energy"));
        // With manaRecovery at 0 the mana bar does not refill by this rate; energy refills at
        // 0.05.
        p.AddComponent<ManaBar>().Set("totalMana", 100f, "manaRecovery", 0f, "manaUI", Bar(hud, "Mana"));
        // The pile is passed as the souls template, and catchHistory as the hidden dialogue
        // holder.
        p.AddComponent<CatchSouls>().Set("soulTotalText", Text(hud, "Souls"), "soulPlusText", Text(hud, "SoulsPlus"),
            "totalSoulsTxt", Text(hud, "TotalSouls"), "itemMenuSoulsTxt", Text(hud, "ItemMenuSouls"),
            "soulSign", Inactive(hud, "SoulSign"), "soulPlus", Inactive(hud, "SoulPlus"), "souls", pile, "catchHistory", history);
        p.AddComponent<Items>().Set("keySilverText", Text(hud, "KeySilver"), "keyGoldText", Text(hud, "KeyGold"));
        // Every GameObject field of ItemsSelection becomes a hidden child of a Skills object under
        // the HUD.
        Panels(p.AddComponent<ItemsSelection>(), Child(hud, "Skills"));
        Clips(p.AddComponent<SelectMagic>());
        // Set converts a primitive whose type differs from the field's, so the int literals here
        // still fit a float field. The hitBox given here is a separate empty prefab, not the
        // HitBox child.
        p.AddComponent<PlayerAttack>().Set("_damage", 10f, "criticalHit", 2, "criticalAttackRange", 10,
            "effectPoint", effectPoint.transform, "hitEffect", Blank("HitEffect"), "hitGround", Blank("HitGround"), "hitBox", Blank("HitBoxEffect"));
        p.AddComponent<PlayerAttackStrong>().Set("_damage", 20f,
            "effectPoint", effectPoint.transform, "hitEffect", Blank("HitEffect"), "hitGround", Blank("HitGround"), "hitBox", Blank("HitBoxEffect"));
        p.AddComponent<Tackle>().Set("_damage", 10f, "effectPoint", effectPoint.transform,
            "tackleEffect", Inactive(p, "TackleEffect"), "lightEffect", Inactive(p, "LightEffect"),
            "hitEffect", Blank("HitEffect"), "hitGround", Blank("HitGround"), "hitBox", Blank("HitBoxEffect"));
        p.AddComponent<PlayerDefend>().particle = Blank("GuardParticle");
        // Set returns the component typed, so Clips can fill the sound clips that are still empty
        // right after it.
        var sound = p.AddComponent<SoundPlayer>().Set("hurtSound", Inactive(p, "HurtSound"), "deathSound", Inactive(p, "DeathSound"),
            "soulCapturing", Blank("SoulCapturing"));
        Clips(sound);
        p.AddComponent<PlayerPosition>();
        // The controller is assigned last; assigning it clears the behaviour instances, current
        // state, time and write defaults, so play starts from the default state.
        animator.runtimeAnimatorController = PlayerController();
        return p;
    }

    static AnimatorController PlayerController()
    {
        var c = new AnimatorController();
        // Idle is added first, so it is the default state that Step enters on the first frame.
        var idle = c.AddState("Idle", 1f, true, "Idle");
        var longIdle = c.AddState("LongIdle", 2f);
        // Walk loops every 0.6 s: SoundDamage with 11 fires at each loop start and DustWalk at 0.3
        // s into each loop.
        var walk = c.AddState("Walk", 0.6f, true).AddEvent(0f, "SoundDamage", 11).AddEvent(0.5f, "DustWalk");
        var run = c.AddState("Run", 0.5f, true).AddEvent(0f, "SoundDamage", 11).AddEvent(0.5f, "DustWalk");
        var crouch = c.AddState("Crouch", 1f, true);
        var lookUp = c.AddState("LookUp", 1f, true);
        var jump = c.AddState("Jump", 0.5f, true);
        // The behaviour is a template that is copied per Animator. HitBox is on from 0.05 s to
        // 0.325 s of the 0.5 s swing, and leaving for a state that does not key it sets HitBox
        // back to its default.
        var attack = c.AddState("Attack", 0.5f, false, "Attack", new PlayerAttacking())
            .AddEvent(0f, "SoundDamage", 2).AddEvent(0.1f, "AttackEfffect").AddActiveKey(0.1f, "HitBox", true).AddActiveKey(0.65f, "HitBox", false);
        var strong = c.AddState("AttackStrong", 0.6f, false, "AttackStrong", new PlayerAttacking())
            .AddEvent(0f, "SoundDamage", 3).AddEvent(0.1f, "AttackStrongEfffect").AddActiveKey(0.1f, "HitBox", true).AddActiveKey(0.6f, "HitBox", false);
        // Both events sit at 0, so they fire on the first step after entering Tackle.
        var tackle = c.AddState("Tackle", 0.5f, false, "Tackle").AddEvent(0f, "TackleAction").AddEvent(0f, "DustParticle")
            .AddActiveKey(0.1f, "HitBox", true).AddActiveKey(0.6f, "HitBox", false);
        // Guard loops while the OnGuard bool stays true and drops back to Idle once it is cleared.
        var guard = c.AddState("OnGuard", 0.5f, true, "OnGuard");
        var magic = c.AddState("Magic", 0.5f, false, "Magic");
        var recovery = c.AddState("Recovery", 1f, false, "Recovery");
        var souls = c.AddState("RecoveringSouls", 1f);
        var teleport = c.AddState("Teleport", 0.7f, true);
        var climb = c.AddState("Climb", 0.25f, true).AddEvent(0f, "DustClimbing");
        var hurt = c.AddState("Hurt", 0.4f, false, "Hurt");
        var death = c.AddState("Death", 1f, false, "Death", new DeathPlayer());

        // Death is added before Hurt, and any-state transitions are tried in the order added, so
        // with both triggers set Death wins.
        c.AddAnyStateTransition(death, AnimatorCondition.Trigger("Death"));
        c.AddAnyStateTransition(hurt, AnimatorCondition.Trigger("Hurt"));
        // Every free state gets the same transitions in the same order, so a set attack trigger is
        // taken before Jumping when both are set in one frame.
        var free = new[] { idle, longIdle, walk, run, crouch, lookUp, jump };
        foreach (var s in free)
        {
            c.AddTransition(s, attack, AnimatorCondition.Trigger("Attack"));
            c.AddTransition(s, strong, AnimatorCondition.Trigger("AttackStrong"));
            c.AddTransition(s, tackle, AnimatorCondition.Trigger("Tackle"));
            c.AddTransition(s, magic, AnimatorCondition.Trigger("Magic"));
            c.AddTransition(s, recovery, AnimatorCondition.Trigger("Recovery"));
            c.AddTransition(s, souls, AnimatorCondition.Trigger("RecoveringSouls"));
            // The If conditions are bools the game holds and clears itself; unlike triggers, they
            // are not consumed when their transition is taken.
            c.AddTransition(s, guard, AnimatorCondition.If("OnGuard"));
            c.AddTransition(s, teleport, AnimatorCondition.If("Teleport"));
            c.AddTransition(s, climb, AnimatorCondition.If("IsClimbing"));
            // Jumping is set every frame in the air; Jump takes it itself so none is left on landing.
            c.AddTransition(s, jump, AnimatorCondition.Trigger("Jumping"));
        }
        // Both conditions must hold: grounded and VerticalVelocity below 0.1, which excludes still
        // rising off a ledge.
        c.AddTransition(jump, idle, AnimatorCondition.If("isGrounded"), AnimatorCondition.Less("VerticalVelocity", 0.1f));
        c.AddTransition(idle, crouch, AnimatorCondition.If("Crouch"));
        c.AddTransition(idle, lookUp, AnimatorCondition.If("LookingUp"));
        c.AddTransition(idle, longIdle, AnimatorCondition.Trigger("LongIdle"));
        // With ExitIdle false, Idle and LongIdle go to Walk; with it true, Walk and Run return to
        // Idle.
        foreach (var s in new[] { idle, longIdle }) c.AddTransition(s, walk, AnimatorCondition.IfNot("ExitIdle"));
        c.AddTransition(walk, run, AnimatorCondition.If("Run"));
        c.AddTransition(run, walk, AnimatorCondition.IfNot("Run"));
        foreach (var s in new[] { walk, run }) c.AddTransition(s, idle, AnimatorCondition.If("ExitIdle"));
        c.AddTransition(crouch, idle, AnimatorCondition.IfNot("Crouch"));
        c.AddTransition(lookUp, idle, AnimatorCondition.IfNot("LookingUp"));
        c.AddTransition(guard, idle, AnimatorCondition.IfNot("OnGuard"));
        c.AddTransition(teleport, idle, AnimatorCondition.IfNot("Teleport"));
        // Releasing a climb drops into Jump, which returns to Idle through the grounded check
        // above.
        c.AddTransition(climb, jump, AnimatorCondition.IfNot("IsClimbing"));
        // Exit time 1 means one full play: Attack returns to Idle after 0.5 s, Hurt after 0.4 s
        // and LongIdle after 2 s.
        foreach (var s in new[] { longIdle, attack, strong, tackle, magic, recovery, souls, hurt })
            c.AddExitTimeTransition(s, idle, 1f);
        return c;
    }

    // Soul pickups and the soul pile: grow (SoulReceiver) before they can be taken, then wait.
    /// <summary>The soul an enemy drops (a prefab, 50 souls); grows: it plays the soul controller (Grow, then Idle).</summary>
    public static GameObject Soul(bool grows)
    {
        // A fresh prefab is made on each call, so each skeleton gets its own soul prefab.
        var soul = Host.Prefab("Soul");
        soul.AddComponent<CircleCollider2D>().Set("isTrigger", true, "radius", 0.3f);
        soul.AddComponent<SpriteRenderer>();
        var animator = soul.AddComponent<Animator>();
        // Without grows the Animator has no controller, and Step returns before doing anything.
        if (grows) animator.runtimeAnimatorController = SoulController();
        soul.AddComponent<SoulAbsorb>()._soulsExp = 50;
        return soul;
    }

    public static AnimatorController SoulController()
    {
        var c = new AnimatorController();
        // Grow is first, so it is the default; it plays once for 1 s and then moves to the looping
        // Idle.
        var grow = c.AddState("Grow", 1f, false, "SoulReceiver");
        var idle = c.AddState("Idle", 1f, true);
        var capture = c.AddState("Capture", 0.75f);
        c.AddExitTimeTransition(grow, idle, 1f);
        // Capture has no way out, so a captured soul stays in it.
        c.AddAnyStateTransition(capture, AnimatorCondition.Trigger("SoulCapture"));
        return c;
    }

    // Spells: fly until Impact, whose state (tagged FireBall3) stops them.
    static AnimatorController SpellController()
    {
        var c = new AnimatorController();
        // Fly is the default and loops until the Impact trigger.
        c.AddState("Fly", 0.5f, true);
        // Impact is created inline and reached from any state; the any-state check skips the
        // current state, so it is never re-entered.
        c.AddAnyStateTransition(c.AddState("Impact", 0.5f, false, "FireBall3"), AnimatorCondition.Trigger("Impact"));
        return c;
    }

    static GameObject Spell(string name, float radius)
    {
        var go = Host.Prefab(name);
        // A kinematic body moves under script control and is not pushed by physics.
        go.AddComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Kinematic;
        go.AddComponent<CircleCollider2D>().Set("isTrigger", true, "radius", radius);
        go.AddComponent<SpriteRenderer>();
        go.AddComponent<AudioSource>();
        go.AddComponent<Animator>().runtimeAnimatorController = SpellController();
        return go;
    }

    static GameObject Flame()
    {
        var go = Spell("Flame", 0.15f);
        // The int 0 for selector is converted by Set if the field is another primitive type.
        go.AddComponent<Flame>().Set("speed", 1.5f, "livingTime", 3f, "damage", 20f, "selector", 0, "_destroyTime", 0.3f);
        return go;
    }

    // Burns enemies in reach, and the player too if they walk into it.
    static GameObject Explosion()
    {
        var go = Host.Prefab("Explosion");
        go.AddComponent<CircleCollider2D>().Set("isTrigger", true, "radius", 0.35f);
        go.AddComponent<SpriteRenderer>();
        go.AddComponent<AudioSource>();
        go.AddComponent<Explosion>().Set("_damage", 30f);
        return go;
    }

    static GameObject Ice()
    {
        var go = Spell("IceFlame", 0.15f);
        go.AddComponent<IceFlame>().Set("speed", 1.5f, "livingTime", 3f, "damage", 15f, "_destroyTime", 0.3f);
        return go;
    }

    static GameObject Tornado()
    {
        var go = Spell("Tornado", 0.4f);
        go.AddComponent<TornadoScript>().dustParticle = Blank("TornadoDust");
        return go;
    }

    // ---- level objects -----------------------------------------------------------------------

    public static GameObject GameMaster()
    {
        var go = new GameObject("GameMaster") { tag = "GM" };
        go.AddComponent<GameMaster>();
        return go;
    }

    /// <summary>Bonfire 1, with the spawner its OnOff re-enables.</summary>
    public static GameObject Checkpoint(float x, float y)
    {
        var go = new GameObject("Bonfire");
        go.transform.position = new Vector3(x, y, 0);
        // A static body with a trigger box detects the player without blocking movement.
        go.AddComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Static;
        Box(go, 1f, 1f, true);
        go.AddComponent<AudioSource>();
        var vcam = Inactive(go, "BonfireCamera");
        // The bonfire's camera starts hidden and carries a noise component.
        vcam.AddComponent<CinemachineVirtualCamera>().AddCinemachineComponent<CinemachineBasicMultiChannelPerlin>();
        Clips(go.AddComponent<Checkpoint>().Set("_selector", 1, "flame", Child(go, "Flame"), "boneFire", Inactive(go, "BoneFire"),
            "virtualCamera", vcam));
        // The spawner is a root object, not a child, placed at the bonfire with a 2 by 1 trigger
        // and its own transform as spawn point.
        var spawner = new GameObject("Spawner");
        spawner.transform.position = go.transform.position;
        Box(spawner, 2f, 1f, true);
        spawner.AddComponent<Spwan>().spawnPoint = spawner.transform;
        return go;
    }

    public static GameObject Pause()
    {
        var go = new GameObject("PauseGame") { tag = "Pause" };
        go.AddComponent<AudioSource>();
        // The lookup succeeds only if Player already made the HUD; otherwise PauseGame gets
        // stand-alone children in its place.
        var hud = GameObject.Find("HUD");
        // Found by path under the HUD, so this is the same TimeController object that PlayerHealth
        // holds.
        Transform time = hud != null ? hud.transform.Find("TimeController") : null;
        Clips(go.AddComponent<PauseGame>().Set("timeController", time != null ? time.gameObject : Child(go, "TimeController"),
            "HUDMenu", hud != null ? hud : Child(go, "HUDMenu"), "nextLevel", Inactive(go, "NextLevel")));

        var menus = Child(go, "Menus");
        menus.AddComponent<AudioSource>();
        var menu = menus.AddComponent<MenuScript>().Set("_timeWaiting", 2f);
        // Panels runs after Set, so only menu fields left empty become hidden children of Menus,
        // followed by their clips.
        Panels(menu, menus);
        Clips(menu);
        Child(go, "EventSystem").AddComponent<EventSystem>();

        var dialogue = Child(go, "DialogueManager");
        dialogue.AddComponent<AudioSource>();
        dialogue.AddComponent<DialogueManager>().Set("nameText", Text(dialogue, "Name"), "dialogueText", Text(dialogue, "Sentence"));
        Child(go, "ObjectLevelsSpwan").AddComponent<ObjectLevelsSpwan>();
        // The level name is the same Level1 passed to the player.
        Child(go, "LoadScenes").AddComponent<LoadScenes>().level = "Level1";
        return go;
    }

    public static GameObject MainCamera()
    {
        var go = new GameObject("Main Camera") { tag = "MainCamera" };
        // A z of -10 puts the camera in front of the z = 0 plane, and x = 8 centres it on the
        // ground.
        go.transform.position = new Vector3(8, 2, -10);
        go.AddComponent<Camera>();
        // Noise amplitude starts at 0, so the camera does not shake until something raises it.
        go.AddComponent<CinemachineVirtualCamera>().AddCinemachineComponent<CinemachineBasicMultiChannelPerlin>().m_AmplitudeGain = 0f;
        go.AddComponent<CineMachineScript>();
        return go;
    }

    public static void Assets()
    {
        var popUp = Host.Prefab("DamagePopUp");
        popUp.AddComponent<TextMeshPro>();
        popUp.AddComponent<DamagePopUp>();
        var assets = Host.Prefab("GameAssets");
        // The popup prefab's transform is handed to GameAssets, which is then registered with the
        // host's Resources under the name "GameAssets".
        assets.AddComponent<GameAssets>().popUpDamage = popUp.transform;
        Resources.Register("GameAssets", assets);
    }

    // ---- skeleton ----------------------------------------------------------------------------

    public static GameObject Skeleton(float x, float y)
    {
        // The root has no tag; only the hurt box is tagged Enemy.
        var go = new GameObject("Skeleton") { layer = EnemyLayer };
        go.transform.position = new Vector3(x, y, 0);
        go.AddComponent<Rigidbody2D>().freezeRotation = true;
        Box(go, 0.4f, 1f, false);
        go.AddComponent<SpriteRenderer>();
        go.AddComponent<AudioSource>();
        var animator = go.AddComponent<Animator>();

        var groundCheck = Child(go, "GroundCheck", 0, -0.5f);
        var hurtBox = Child(go, "HurtBox");
        hurtBox.tag = "Enemy"; hurtBox.layer = EnemyLayer;
        Box(hurtBox, 0.4f, 0.9f, true);
        // The swing's reach in front of the skeleton (scale +1 faces right).
        var hitBox = Child(go, "HitBox");
        hitBox.layer = EnemyLayer;
        // The hit box is set inactive after its collider is added; the Attack state's keys switch
        // it on and off.
        Box(hitBox, 0.6f, 0.6f, true, 0.4f);
        hitBox.SetActive(false);
        // SkeletonAttack sits on the hit box itself, so it exists while the box is hidden.
        hitBox.AddComponent<SkeletonAttack>().Set("attackDamage", 10f, "attackRange", 0.8f, "knockBack", 2f,
            "hitbox", hitBox, "_takeEnergy", 20f);
        var walkRange = Child(go, "WalkRange");
        // WalkRange (5 by 1.5) is wider than AttackRange (1.2 by 1), so the player enters the walk
        // trigger first.
        Box(walkRange, 5f, 1.5f, true);
        walkRange.AddComponent<SkeletonWalkPlayer>();
        var attackRange = Child(go, "AttackRange");
        Box(attackRange, 1.2f, 1f, true);
        attackRange.AddComponent<SkeletonAttackPlayer>();

        go.AddComponent<SkeletonHealth>().Set("_timeStunnig", 1f, "totalHealth", 30f, "healthEnRage", 10f,
            "soul", Child(go, "SoulPoint"), "prefab", Soul(true), "hurt", Blank("SkeletonHurt"), "hurtBox", hurtBox, "hitBox", hitBox);
        // Returns null if no Player-tagged object exists yet; Set then stores null for player.
        var player = GameObject.FindGameObjectWithTag("Player");
        Clips(go.AddComponent<SkeletonMove>().Set("player", player != null ? player.transform : null,
            "groundCheck", groundCheck.transform, "rangeOfView", 3f, "groundCheckRadius", 0.1f, "wallAware", 0.5f,
            "groundLayer", (LayerMask)(1 << GroundLayer)));

        var c = new AnimatorController();
        // The tag is given as "" so the behaviour can follow it as a positional argument; Start is
        // first, so it is the default.
        var start = c.AddState("Start", 0.5f, true, "", new SkeletonStart());
        // The initializer values live on the template and are copied to each Animator's instance.
        var walk = c.AddState("Walk", 0.8f, true, "", new SkeletonWalk { speed = 1f, attackRange = 0.8f });
        // Attack loops every 0.8 s: SoundDemon fires at 0.32 s and HitBox is on from 0.32 s to
        // 0.56 s, on each loop.
        var attack = c.AddState("Attack", 0.8f, true, "Attack", new SkeletonAttacking { attackRange = 0.9f })
            .AddEvent(0.4f, "SoundDemon", 2).AddActiveKey(0.4f, "HitBox", true).AddActiveKey(0.7f, "HitBox", false);
        var hurt = c.AddState("Hurt", 0.5f, true, "Hurt", new SkeletonHurt());
        var death = c.AddState("Death", 1f, false, "Death", new SkeletonDeath());
        c.AddAnyStateTransition(death, AnimatorCondition.Trigger("Death"));
        // Stunning (a swing blocked by the guard) holds Stun for _timeStunnig.
        c.AddAnyStateTransition(hurt, AnimatorCondition.If("Stun"));
        // The any-state transition skips Hurt while it plays, so the skeleton stays there until
        // Stun is cleared.
        c.AddTransition(hurt, start, AnimatorCondition.IfNot("Stun"));
        c.AddTransition(start, attack, AnimatorCondition.If("Attack"));
        c.AddTransition(start, walk, AnimatorCondition.If("WalkSkeleton"));
        c.AddTransition(walk, attack, AnimatorCondition.If("Attack"));
        c.AddTransition(walk, start, AnimatorCondition.IfNot("WalkSkeleton"));
        // Attack leaves only after a full 0.8 s loop with Attack false; while Attack stays true it
        // loops, repeating its event and keys.
        c.AddExitTimeTransition(attack, start, 1f, AnimatorCondition.IfNot("Attack"));
        animator.runtimeAnimatorController = c;
        return go;
    }

    /// <summary>The example's level: ground from x = -1 to 17 (top at y = 0), the player at x = 1,
    /// a skeleton at x = 5.5 and a bonfire at x = 8.</summary>
    public static void Build()
    {
        Layers();
        Ground(8f, -0.5f, 18f);
        // A centre at y = 0.5 with a 1-high box puts the feet on the ground's top at y = 0.
        Player(1f, 0.5f);
        GameMaster();
        Checkpoint(8f, 0.5f);
        // Pause must follow Player, because it looks for the HUD that Player creates.
        Pause();
        MainCamera();
        Assets();
        // The skeleton comes last, so its lookup by the Player tag finds the player.
        Skeleton(5.5f, 0.5f);
    }
}
