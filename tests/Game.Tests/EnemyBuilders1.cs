/*
 * Builds the enemies E1 to E11 in code for the tests, along with their projectiles, the arena they
 * fight in and the checks the tests share. Each public builder makes the enemy's GameObject and
 * sets its game scripts field by field by name through Set or With. It then wires an
 * AnimatorController with states, tags, events and transitions. Controller must run before Loop,
 * Hurt and Stun, because it creates the controller and the first state they link to. Arena builds
 * everything inside Host.Scene and steps once. RunUntil, InState, Slay and Dies then drive frames
 * and assert on what the enemy did.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.InputSystem;
using Xunit;
using static Kit;

/// <summary>
/// Enemies E1–E11 built as their prefabs would hold them (ground top at y = 0; a position is the
/// body's centre), with the arena and the checks their tests share.
/// </summary>
public static class Enemies1
{
    /// <summary>
    /// Computed once, when the class first initialises, and passed to every script that queries the
    /// ground, the player's hurt layer or the shield.
    /// </summary>
    static readonly LayerMask GroundMask = Mask(Level.GroundLayer), HurtMask = Mask(Level.HurtPlayerLayer), ShieldMask = Mask(Level.ShieldLayer);

    /// <summary>The enemy root (body, sprite, audio, animator) and its hurt box tagged Enemy.</summary>
    static GameObject Body(string name, float x, float y, float scaleX, out GameObject hurtBox, bool gravity = true)
    {
        var go = new GameObject(name) { layer = Level.EnemyLayer };
        go.transform.position = new Vector3(x, y, 0);
        // The sign of scaleX mirrors the enemy and every child placed under it. Each builder's
        // comment says which sign faces which way for that sprite.
        go.transform.localScale = new Vector3(scaleX, 1, 1);
        var body = go.AddComponent<Rigidbody2D>();
        body.freezeRotation = true;
        // Only the fliers (Bat and Bird) pass gravity false. Every other body falls onto the arena
        // floor.
        if (!gravity) body.gravityScale = 0;
        // The body box is 1 tall, so a centre at y = 0.5 rests on a ground top at y = 0.
        Level.Box(go, 0.4f, 1f, false);
        go.AddComponent<SpriteRenderer>();
        go.AddComponent<AudioSource>();
        go.AddComponent<Animator>();
        // The hurt box is a separate child so it can carry the Enemy tag. It differs from the body
        // box only in height (0.9 against 1) and in the last flag of Level.Box.
        hurtBox = Level.Child(go, "HurtBox");
        hurtBox.tag = "Enemy"; hurtBox.layer = Level.EnemyLayer;
        Level.Box(hurtBox, 0.4f, 0.9f, true);
        return go;
    }

    /// <summary>
    /// Gives the enemy a child 1.5 tall and w wide that carries the detector script T. The widths
    /// used are 12 (bandit), 8 (barbarian) and 2.5 (dark goblin).
    /// </summary>
    static void Detector<T>(GameObject go, float w) where T : MonoBehaviour
    {
        var d = Level.Child(go, "Detector");
        Level.Box(d, w, 1.5f, true);
        d.AddComponent<T>();
    }

    // The states most enemies share: idle first, Death (tag Death) from any state on its trigger.
    static (AnimatorController c, AnimatorState idle) Controller(GameObject go, string idle = "Idle", StateMachineBehaviour idleB = null, StateMachineBehaviour deathB = null)
    {
        var c = new AnimatorController();
        // The first state added is the one returned as the start state. A behaviour goes on it
        // only when one is given.
        var s = idleB == null ? c.AddState(idle, 0.5f, true) : c.AddState(idle, 0.5f, true, "", idleB);
        var death = deathB == null ? c.AddState("Death", 1f, false, "Death") : c.AddState("Death", 1f, false, "Death", deathB);
        // An any-state transition, so the Death trigger also interrupts the Hurt and Stun states
        // that the builders add later.
        c.AddAnyStateTransition(death, AnimatorCondition.Trigger("Death"));
        go.GetComponent<Animator>().runtimeAnimatorController = c;
        return (c, s);
    }

    /// <summary>
    /// Adds a looping state that is held while the bool param is true and drops back to from once
    /// it clears. For example, Loop(c, idle, "Walk", "Walk") gives Idle to Walk on Walk and Walk to
    /// Idle on !Walk.
    /// </summary>
    static AnimatorState Loop(AnimatorController c, AnimatorState from, string name, string param, string tag = "", float length = 0.5f, params StateMachineBehaviour[] b)
    {
        var s = c.AddState(name, length, true, tag, b);
        c.AddTransition(from, s, AnimatorCondition.If(param));
        c.AddTransition(s, from, AnimatorCondition.IfNot(param));
        return s;
    }

    // Hurt (on its trigger) and Stun (while its bool holds) are entered from the living states, never from Death.
    static AnimatorState Hurt(AnimatorController c, AnimatorState back, StateMachineBehaviour b, params AnimatorState[] from)
    {
        // Hurt plays once (0.4 s, tag Hurt) and only the states listed in from lead into it. After
        // a full play, at exit time 1, it returns to back.
        var s = b == null ? c.AddState("Hurt", 0.4f, false, "Hurt") : c.AddState("Hurt", 0.4f, false, "Hurt", b);
        foreach (var f in from) c.AddTransition(f, s, AnimatorCondition.Trigger("Hurt"));
        c.AddExitTimeTransition(s, back, 1f);
        return s;
    }

    static void Stun(AnimatorController c, AnimatorState back, params AnimatorState[] from)
    {
        // Stun loops for as long as the Stun bool holds, then goes to back, which need not be one
        // of the from states.
        var s = c.AddState("Stun", 0.5f, true);
        foreach (var f in from) c.AddTransition(f, s, AnimatorCondition.If("Stun"));
        c.AddTransition(s, back, AnimatorCondition.IfNot("Stun"));
    }

    // ---- enemy projectiles: kinematic trigger bodies ----------------------------------------------

    static GameObject Shot(string name)
    {
        var go = Host.Prefab(name);
        // Kinematic, so neither gravity nor collisions move the shot. Only its own script can move
        // it.
        go.AddComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Kinematic;
        Level.Box(go, 0.2f, 0.2f, true);
        go.AddComponent<SpriteRenderer>();
        go.AddComponent<AudioSource>();
        return go;
    }

    /// <summary>
    /// With sets each name-value pair on the added script and returns the GameObject, so each call
    /// yields a fresh prefab for one shooter.
    /// </summary>
    public static GameObject ArrowShot() => Shot("Arrow").With<ArrowEnemie>("damage", 10f, "speed", 4f, "knockBack", 2f, "_takeEnergy", 20f);
    public static GameObject TurretShot() => Shot("Bullet").With<Bullet_g>("speed", 3f, "livingTime", 2f, "damage", 10f, "finalColor", Color.red);

    /// <summary>The black hole's fireball: flies until Impact, whose state (tagged FireBall3) stops it for destroyTime.</summary>
    public static GameObject FireballShot()
    {
        var go = Shot("FireBall");
        var c = new AnimatorController();
        c.AddState("Fly", 0.5f, true);
        // Impact can be reached from any state on its trigger, and it is the only state tagged
        // FireBall3.
        c.AddAnyStateTransition(c.AddState("Impact", 0.3f, false, "FireBall3"), AnimatorCondition.Trigger("Impact"));
        go.AddComponent<Animator>().runtimeAnimatorController = c;
        return go.With<FireBall>("speed", 2f, "livingTime", 3f, "damage", 10f, "destroyTime", 0.3f, "knockBack", 2f,
            "power", 0, "_takeEnergy", 20f, "direction", Vector2.down);
    }

    // ---- E2 archer ---------------------------------------------------------------------------

    /// <summary>Scale -1 is the archer facing left (isFlipped false), so its arrows fly left.</summary>
    public static GameObject Archer(float x, float y)
    {
        // Scale -1 is passed straight to Body, so FirePoint at local x = 0.3 ends up on the left
        // side in world space.
        var go = Body("Archer", x, y, -1, out var hurtBox);
        // Half a unit below the centre, which is the bottom edge of the 1-tall body box.
        var groundCheck = Level.Child(go, "GroundCheck", 0, -0.5f);
        Level.Child(go, "FirePoint", 0.3f, 0.2f);
        // The shooter gets its own arrow prefab. The Attack state's MagicCreate event, passed 4 as
        // it stands, is what calls into CreateMagic.
        go.AddComponent<CreateMagic>().Set("arrow", ArrowShot(), "shooter", go);
        go.AddComponent<ArcherHealth>().Set("totalHealth", 40f, "soul", Level.Child(go, "SoulPoint"), "prefab", Level.Soul(false), "hurtBox", hurtBox);
        Level.Clips(go.AddComponent<ArcherMove>().Set("groundCheck", groundCheck.transform, "rangeOfView", 6f,
            "groundCheckRadius", 0.1f, "wallAware", 0.5f, "groundLayer", GroundMask));
        // ArcherStart and ArcherWalk are both given attackRange 2.5.
        var (c, start) = Controller(go, "Start", new ArcherStart { attackRange = 2.5f });
        var walk = c.AddState("Walk", 0.8f, true, "", new ArcherWalk { speed = 1f, attackRange = 2.5f });
        // Events sit at 0.3 and 0.6 of the 1 s attack, so the sound comes before the arrow. Attack
        // is not looped and returns to Start once it has played.
        var attack = c.AddState("Attack", 1f, false, "Attack").AddEvent(0.3f, "SoundDemon", 2).AddEvent(0.6f, "MagicCreate", 4);
        // Hurt can be entered from all three living states and always comes back to Start.
        Hurt(c, start, new ArcherHurt(), start, walk, attack);
        c.AddTransition(start, attack, AnimatorCondition.If("Attack"));
        c.AddTransition(start, walk, AnimatorCondition.If("Walk"));
        c.AddTransition(walk, attack, AnimatorCondition.If("Attack"));
        c.AddTransition(walk, start, AnimatorCondition.IfNot("Walk"));
        c.AddExitTimeTransition(attack, start, 1f);
        return go;
    }

    // ---- E3 bandit, E4 barbarian (sprites face left: scale -1 faces right) ---------------------

    /// <summary>The bandit and the weapon it first walks to (itemToCatch) at itemX.</summary>
    public static GameObject Bandit(float x, float y, float itemX)
    {
        // The bandit's sprite faces left, so scale 1 puts HitBox (x -0.4) and WallPoint (x -0.3)
        // in front of it.
        var go = Body("Bandit", x, y, 1, out var hurtBox);
        var item = new GameObject("Weapon");
        // A bare object with no collider, placed at the given itemX; only its reference reaches
        // BanditMove.
        item.transform.position = new Vector3(itemX, 0.2f, 0);
        var hitBox = Level.Child(go, "HitBox", -0.4f, 0);
        Level.Clips(go.AddComponent<BanditMove>().Set("_speed", 1.5f, "_groundGradius", 0.1f, "_wallRadius", 0.1f, "_attackRange", 0.3f,
            "_timeStunnig", 1f, "_canStun", true, "_groundMask", GroundMask, "_playerMask", Mask(Level.PlayerLayer),
            "groundPoint", Level.Child(go, "GroundPoint", 0, -0.5f).transform, "wallPoint", Level.Child(go, "WallPoint", -0.3f, 0).transform,
            "hitBox", hitBox.transform, "itemToCatch", item));
        go.AddComponent<BanditHealth>().Set("_totalHealth", 20f, "soul", Level.Soul(false), "hurtBox", hurtBox,
            "soulRelease", Level.Blank("SoulRelease"), "soulPoint", Level.Child(go, "SoulPoint").transform);
        go.AddComponent<BanditAttack>().Set("hitCheck", hitBox.transform, "_hurtPlayerLayer", HurtMask, "_shieldPlayer", ShieldMask,
            "_damage", 10f, "_takeEnergy", 20f, "_hitRadius", 0.4f, "_knockBack", 2f, "_criticalHit", 2f, "_criticalAttackRange", 0f);
        // At 12 wide, the detector reaches 6 units to either side of the bandit's centre.
        Detector<BanditPlayerDetector>(go, 12f);
        var (c, idle) = Controller(go);
        var walk = Loop(c, idle, "Walk", "Walk");
        // Catch gets no events and is not among Stun's from states, so a Stun set during Catch has
        // no transition to follow.
        Loop(c, idle, "Catch", "Catch");
        // The 0.8 s attack loops while its bool holds. The sound fires at its start, and the
        // Attack event halfway through runs BanditAttack's hit check.
        var attack = Loop(c, idle, "Attack", "Attack", "Attack", 0.8f).AddEvent(0f, "SoundDemon", 3).AddEvent(0.5f, "Attack");
        // Stun can be entered from Idle, Walk and Attack, and it returns to Idle.
        Stun(c, idle, idle, walk, attack);
        return go;
    }

    public static GameObject Barbarian(float x, float y)
    {
        var go = Body("Barbarian", x, y, 1, out var hurtBox);
        // Attack checks and hits both use the same child, one that sits in front of the
        // left-facing sprite.
        var attackCheck = Level.Child(go, "AttackCheck", -0.4f, 0);
        Level.Clips(go.AddComponent<BarbarianMove>().Set("_groundCheckRadius", 0.1f, "_wallCheckRadius", 0.1f, "_attackCheckRadius", 0.3f,
            "_speed", 1.5f, "_rangeOfView", 6f, "_coldDownTime", 1f, "_attackTime", 0.8f, "_timeStunnig", 1f, "_canStun", true,
            "_groundLayer", GroundMask, "_playerLayer", Mask(Level.PlayerLayer),
            "groundCheck", Level.Child(go, "GroundCheck", 0, -0.5f).transform, "wallCheck", Level.Child(go, "WallCheck", -0.3f, 0).transform,
            "attackCheck", attackCheck.transform));
        go.AddComponent<BarbarianHealth>().Set("_totalHealth", 20f, "soul", Level.Soul(false), "hurtBox", hurtBox,
            "soulRelease", Level.Blank("SoulRelease"), "soulPoint", Level.Child(go, "SoulPoint").transform);
        // FloorPoint sits at the front foot (x -0.4, y -0.5), beside hammerDust.
        go.AddComponent<BarbarianAttack>().Set("hitCheck", attackCheck.transform, "floorPoint", Level.Child(go, "FloorPoint", -0.4f, -0.5f).transform,
            "hammerDust", Level.Blank("HammerDust"), "_hurtPlayerLayer", HurtMask, "_shieldPlayer", ShieldMask,
            "_damage", 15f, "_takeEnergy", 20f, "_hitRadius", 0.4f, "_knockBack", 2f, "_criticalHit", 2f, "_criticalAttackRange", 0f);
        Detector<BarbarianPlayerDetector>(go, 8f);
        var (c, idle) = Controller(go);
        var walk = Loop(c, idle, "Walk", "Walk");
        // HammerTime and Attack share the 0.5 mark, so the dust and the hit check fire on the same
        // frame of the swing.
        var attack = Loop(c, idle, "Attack", "Attack", "Attack", 0.8f).AddEvent(0f, "SoundDemon", 3).AddEvent(0.5f, "HammerTime").AddEvent(0.5f, "Attack");
        Stun(c, idle, idle, walk, attack);
        return go;
    }

    // ---- E5 bat, E8 bird (fly along direction) -------------------------------------------------

    public static GameObject Bat(float x, float y, float dirX)
    {
        // Gravity is off. Only the direction given to BatMove moves the bat, and its scale stays 1
        // whichever way it flies.
        var go = Body("Bat", x, y, 1, out var hurtBox, false);
        var hitCheck = Level.Child(go, "HitCheck");
        Level.Clips(go.AddComponent<BatMove>().Set("_straight", true, "_angularSpeed", 0.5f, "_groundRadius", 0.1f, "_direction", new Vector2(dirX, 0),
            "_groundMask", GroundMask, "groundPoint", Level.Child(go, "GroundPoint", 0, -0.5f).transform));
        go.AddComponent<BatHealth>().Set("_totalHealth", 10f, "soul", Level.Soul(false), "hurtBox", hurtBox,
            "soulRelease", Level.Blank("SoulRelease"), "soulPoint", Level.Child(go, "SoulPoint").transform);
        go.AddComponent<BatAttack>().Set("hitCheck", hitCheck.transform, "_hurtPlayerLayer", HurtMask, "_shieldPlayer", ShieldMask,
            "_damage", 10f, "_takeEnergy", 20f, "_hitRadius", 0.35f, "_knockBack", 2f, "_criticalHit", 2f, "_criticalAttackRange", 0f);
        // The wing beat's bite is an animation event; falling (Hurt) and landing (Death) follow BatMove.
        var (c, fly) = Controller(go, "Fly");
        // The bite happens through this event on the looping Fly state, so every pass of the loop
        // can hit.
        fly.AddEvent(0.5f, "Attack");
        // This Hurt state loops and has no transition back to Fly. Only the Death any-state
        // transition leaves it.
        c.AddTransition(fly, c.AddState("Hurt", 0.3f, true, "Hurt"), AnimatorCondition.Trigger("Hurt"));
        return go;
    }

    public static GameObject Bird(float x, float y, float dirX)
    {
        // The scale is the opposite of dirX: dirX 1 gives scale -1, and dirX -1 gives scale 1.
        var go = Body("Bird", x, y, -dirX, out var hurtBox, false);
        var hitBox = Level.Child(go, "HitBox");
        // BirdAttack lives on its own 0.4 by 0.4 child box rather than on the root.
        Level.Box(hitBox, 0.4f, 0.4f, true);
        hitBox.AddComponent<BirdAttack>().Set("attackDamage", 10f, "knockBack", 2f, "_takeEnergy", 20f, "_criticalHit", 2f, "_criticalAttackRange", 0f);
        Level.Clips(go.AddComponent<BirdMove>().Set("direction", new Vector2(dirX, 0), "_shoutingTime", 3f, "_speed", 0.5f,
            "_wingTime", 0.5f, "_wingRepeat", 0.5f, "_destroyTime", 3f));
        go.AddComponent<BirdHealth>().Set("_totalHealth", 10f, "soul", Level.Soul(false), "hurtBox", hurtBox, "soulRelease", Level.Blank("SoulRelease"),
            "lighting", Level.Child(go, "Lighting"), "soulPoint", Level.Child(go, "SoulPoint").transform);
        // The bird's controller holds only Fly and the Death branch; no Hurt or Stun state exists.
        Controller(go, "Fly");
        return go;
    }

    // ---- E6 bear, E7 big knight (contact hit boxes; scale +1 faces right) -----------------------

    public static GameObject Bear(float x, float y, float scaleX)
    {
        var go = Body("Bear", x, y, scaleX, out var hurtBox);
        var hitBox = Level.Child(go, "HitBox");
        hitBox.layer = Level.EnemyLayer;
        // The bear's hit box is wider than its body (0.5) and has an extra 0.45 argument.
        Level.Box(hitBox, 0.5f, 0.6f, true, 0.45f);
        // The hit box starts inactive. Only the Attack keys turn it on (at 0.4) and off (at 0.8),
        // and Walk turns it off again at 0.
        hitBox.SetActive(false);
        go.AddComponent<BearAttack>().Set("attackDamage", 10f, "knockBack", 2f, "attackRange", 0.9f, "hitbox", hitBox,
            "_takeEnergy", 20f, "_criticalHit", 2f, "_criticalAttackRange", 0f);
        Level.Clips(go.AddComponent<BearMove>().Set("speed", 1f, "wallAware", 0.4f, "groundCheckRadius", 0.1f, "groundLayer", GroundMask,
            "groundCheck", Level.Child(go, "GroundCheck", 0.3f, -0.5f).transform));
        go.AddComponent<BearHealth>().Set("totalHealth", 20f, "soul", Level.Child(go, "SoulPoint"), "prefab", Level.Soul(false),
            "lighting", Level.Child(go, "Lighting"), "hurtBox", hurtBox);
        var (c, start) = Controller(go, "Start", new BearStart(), new BearDeath());
        var walk = c.AddState("Walk", 0.8f, true, "", new BearWalk()).AddActiveKey(0f, "HitBox", false);
        // Unlike the archer's Start, the bear's Start moves on to Walk by itself after one play.
        c.AddExitTimeTransition(start, walk, 1f);
        var attack = Loop(c, walk, "Attack", "Attack", "Attack", 0.6f, new BearAttacking())
            .AddEvent(0.2f, "SoundDemon", 2).AddActiveKey(0.4f, "HitBox", true).AddActiveKey(0.8f, "HitBox", false);
        Hurt(c, walk, new BearHurt(), start, walk, attack);
        // Stun can be entered from Walk and Attack but not from Start.
        Stun(c, walk, walk, attack);
        return go;
    }

    public static GameObject BigKnight(float x, float y, GameObject elevator)
    {
        var go = Body("BigKnight", x, y, 1, out var hurtBox);
        var hitBox = Level.Child(go, "HitBox");
        hitBox.layer = Level.EnemyLayer;
        Level.Box(hitBox, 0.6f, 0.6f, true, 0.5f);
        hitBox.SetActive(false);
        hitBox.AddComponent<BigKnightAttack>().Set("attackDamage", 10f, "knockBack", 1f, "attackRange", 1f, "hitbox", hitBox, "_takeEnergy", 30f);
        go.AddComponent<BigKnightHealth>().Set("totalHealth", 20f, "soul", Level.Child(go, "SoulPoint"), "prefab", Level.Soul(false), "elevator", elevator,
            "hurt", Level.Child(go, "Hurt"), "hurtBox", hurtBox, "_timeStunnig", 1f);
        // The Player tag is looked up at build time, so the player must already exist when this
        // runs, as it does once Arena's Stage has run.
        Level.Clips(go.AddComponent<BigKnightMove>().Set("player", GameObject.FindGameObjectWithTag("Player").transform,
            "groundCheck", Level.Child(go, "GroundCheck", 0, -0.5f).transform, "rangeOfView", 6f, "groundCheckRadius", 0.1f,
            "wallAware", 0.5f, "groundLayer", GroundMask));
        var (c, start) = Controller(go, "Start", new BigKnightStart(), new BigKnightDeath());
        var walk = Loop(c, start, "Walk", "Walk", "", 0.8f, new BigKnightWalk { speed = 1f, attackRange = 1f });
        // Write defaults: the states that do not key the hit box turn it back off.
        foreach (var s in new[] { start, walk }) s.AddActiveKey(0f, "HitBox", false);
        // The attack loops while its bool holds. Its range of 1.1 is a little over the walk's 1,
        // and the hit box is live from 0.4 to 0.7 of each pass.
        var attack = c.AddState("Attack", 1f, true, "Attack", new BigKnightAttacking { attackRange = 1.1f })
            .AddEvent(0.3f, "SoundDemon", 4).AddActiveKey(0.4f, "HitBox", true).AddActiveKey(0.7f, "HitBox", false);
        foreach (var s in new[] { start, walk }) c.AddTransition(s, attack, AnimatorCondition.If("Attack"));
        c.AddTransition(attack, start, AnimatorCondition.IfNot("Attack"));
        // Hurt returns to Start and can be entered from Start, Walk and Attack.
        var hurt = Hurt(c, start, new BigKnightHurt(), start, walk, attack);
        // The only way into Stun is from Hurt, and it goes back to Start once the Stun bool
        // clears.
        Stun(c, start, hurt);
        return go;
    }

    // ---- E9 BasicEnemy turret, E10 black hole turret --------------------------------------------

    /// <summary>Patrols, and shoots when the player enters its sight (a trigger ahead); no script of
    /// its own takes damage, so it carries the plain EnemyHealth.</summary>
    public static GameObject Turret(float x, float y, float scaleX)
    {
        // The hurt box from Body is discarded.
        var go = Body("BasicEnemy", x, y, scaleX, out _);
        // A second, 3-wide box offset by 1.5 is added to the root, which makes it the sight area
        // ahead of the turret named in the summary.
        Level.Box(go, 3f, 1.5f, true, 1.5f);
        var weapon = Level.Child(go, "Weapon", 0.2f, 0.1f);
        // The fire point is nested under Weapon, so it sits a further 0.2 out from the weapon.
        weapon.AddComponent<Weapon_b>().Set("bulletPrefab", TurretShot(), "firePoint", Level.Child(weapon, "FirePoint", 0.2f, 0).transform);
        go.AddComponent<BasicEnemy>().Set("speed", 0.5f, "wallAware", 0.4f, "playerAware", 5f, "aimingTime", 0.5f, "shootingTime", 0.5f,
            "groundCheckRadius", 0.1f, "groundLayer", GroundMask, "groundCheck", Level.Child(go, "GroundCheck", 0.3f, -0.5f).transform);
        // totalHealth is a public field here, so it is set directly rather than through Set.
        go.AddComponent<EnemyHealth>().totalHealth = 30f;
        go.GetComponent<AudioSource>().clip = new AudioClip { name = "Shot" };
        var (c, walk) = Controller(go, "Walk");
        // CanShoot fires at the middle of the 0.4 s Shoot state.
        var shoot = c.AddState("Shoot", 0.4f, false, "Attack").AddEvent(0.5f, "CanShoot");
        // Shoot is reachable from any state, and after one play it always returns to Walk.
        c.AddAnyStateTransition(shoot, AnimatorCondition.Trigger("Shoot"));
        c.AddExitTimeTransition(shoot, walk, 1f);
        return go;
    }

    /// <summary>Static: fireballs on a timer and a burning touch; no health script.</summary>
    public static GameObject BlackHole(float x, float y)
    {
        // Built by hand rather than through Body, so it has no Rigidbody2D, Animator, AudioSource
        // or hurt box.
        var go = new GameObject("BlackHole") { layer = Level.EnemyLayer };
        go.transform.position = new Vector3(x, y, 0);
        Level.Box(go, 0.8f, 0.8f, true);
        go.AddComponent<SpriteRenderer>();
        // The fireball is spawned from FirePoint, half a unit below the centre. The first shot
        // comes after _invokingTime 0.5 and the rest every _repeatingTime 2.
        go.AddComponent<BlakcHoleEnemy>().Set("_damage", 10f, "_invokingTime", 0.5f, "_repeatingTime", 2f, "_takeEnergy", 20f,
            "fireBall", FireballShot(), "firePoint", Level.Child(go, "FirePoint", 0, -0.5f));
        return go;
    }

    // ---- E11 dark goblin: scale -1 faces right (_isFlipped false). No goblin attack script exists:
    // its blow is the generic melee check DevilAttack (an Attack event), whose guard hit reaches
    // DarkGoblinMove.Stunning; FireImpPlayerDetector is its plain detector. -----------------------

    public static GameObject DarkGoblin(float x, float y)
    {
        // Under scale -1, HitCheck at local x -0.4 lands at world x + 0.4, to the goblin's right.
        var go = Body("DarkGoblin", x, y, -1, out var hurtBox);
        var hitCheck = Level.Child(go, "HitCheck", -0.4f, 0);
        Level.Clips(go.AddComponent<DarkGoblinMove>().Set("_canStun", true, "_coldDown", 1f, "_timeCharging", 0.5f, "_timeAttacking", 0.5f, "_timeStunnig", 1f));
        go.AddComponent<DarkGoblinHealth>().Set("_totalHealth", 20f, "soul", Level.Soul(false), "hurtBox", hurtBox,
            "soulRelease", Level.Blank("SoulRelease"), "soulPoint", Level.Child(go, "SoulPoint").transform);
        go.AddComponent<DevilAttack>().Set("hitCheck", hitCheck.transform, "_hurtPlayerLayer", HurtMask, "_shieldPlayer", ShieldMask,
            "_damage", 10f, "_takeEnergy", 20f, "_hitRadius", 0.4f, "_knockBack", 2f, "_criticalHit", 2f, "_criticalAttackRange", 0f);
        // A 2.5-wide detector, so the goblin reacts only to a player within 1.25 of its centre.
        Detector<FireImpPlayerDetector>(go, 2.5f);
        var (c, idle) = Controller(go);
        var attack = Loop(c, idle, "Attack", "Attack", "Attack").AddEvent(0f, "SoundDemon", 3).AddEvent(0.5f, "Attack");
        // With a null behaviour, Hurt takes its branch without a behaviour. Hurt can be entered
        // from Idle and Attack and returns to Idle.
        Hurt(c, idle, null, idle, attack);
        Stun(c, idle, idle, attack);
        return go;
    }

    // ---- arena and shared checks --------------------------------------------------------------

    /// <summary>A floor from x = floorFrom to 15 (top at y = 0), the player standing at px facing
    /// right, the camera and popups, then whatever build adds.</summary>
    public static GameObject Arena(float px, Action build, float floorFrom = -5f)
    {
        // Assigned inside the scene callback, so it is only valid after Host.Scene returns.
        GameObject p = null;
        Host.Scene(() =>
        {
            // The floor is centred halfway between floorFrom and 15 and spans their distance. With
            // the default -5 that gives centre 5 and width 20, covering x = -5 to 15.
            p = Stage((floorFrom + 15f) / 2, 15f - floorFrom, px);
            build();
        });
        // One frame is stepped before returning, so the built scene has run once before the test
        // reads it.
        Host.Step();
        return p;
    }

    /// <summary>
    /// Reads the tag of the current state on layer 0 of the Animator.
    /// </summary>
    public static bool InState(GameObject go, string tag) => go.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsTag(tag);

    public static bool RunUntil(Func<bool> done, float seconds)
    {
        // Done is checked before each step, so a condition that already holds costs no frames. The
        // number of steps is bounded by seconds divided by Host.FrameTime.
        for (int i = 0; i * Host.FrameTime < seconds && !done(); i++) Host.Step();
        // Done is evaluated once more, so a condition met on the last allowed step still counts.
        return done();
    }

    /// <summary>The sword (Attack action), the player closing in on the enemy (on its right) and
    /// waiting out any hurt between blows, takes the enemy from full health to 0; the first blow
    /// that lands shows the popup of the share of health it took (when the script shows one).</summary>
    public static void Slay(GameObject player, GameObject enemy, MonoBehaviour health, bool popup = true, string field = "_health", Func<bool> alive = null)
    {
        // By default, alive reads the health field named by field through Get.
        alive ??= () => health.Get<float>(field) > 0;
        // Taken once, before any blow, so the popup's percentage is measured against full health.
        float before = health.Get<float>(field);
        bool shown = false;
        // At most 16 rounds; if the enemy still lives after that, the assertion at the end fails.
        for (int i = 0; i < 16 && alive(); i++)
        {
            // The gap is positive while the enemy is on the player's right, and the approach below
            // only ever walks right.
            Func<float> gap = () => enemy.transform.position.x - player.transform.position.x;
            // Waits up to 1.5 s for the enemy to come within 0.9 and the player to be out of Hurt.
            // If that does not happen, it holds d for up to 3 s to close the distance.
            if (!RunUntil(() => gap() <= 0.9f && !InState(player, "Hurt"), 1.5f))
            {
                InputSystem.Press("<Keyboard>/d");
                RunUntil(() => gap() <= 0.9f, 3f);
                InputSystem.Release("<Keyboard>/d");
            }
            Host.Step();
            Tap("<Keyboard>/j");
            Host.Run(0.5f);
            // Only the first blow that lowers health is checked for a popup. Later rounds just
            // keep striking.
            if (shown || health.Get<float>(field) >= before) continue;
            shown = true;
            // Percentage example: at 20 health, a blow leaving 10 gives 100 / 20 * 10 = 50, so
            // "50" must be the exact text of some popup. The int cast truncates, so 30 down to 20
            // expects "33".
            if (popup) Assert.Contains(((int)(100 / before * (before - health.Get<float>(field)))).ToString(), Array.ConvertAll(UnityEngine.Object.FindObjectsOfType<DamagePopUp>(), d => d.GetComponent<TextMeshPro>().text));
        }
        Assert.False(alive(), "slain by the sword");
    }

    /// <summary>At 0 health: Death plays, the soul(s) drop, and the enemy is gone 2 s on.</summary>
    public static void Dies(GameObject enemy, params string[] drops)
    {
        // Death must already be the current state when this is called; the check does not wait for
        // it.
        Assert.True(InState(enemy, "Death"));
        // Each drop is found by name plus "(Clone)", the suffix Unity adds to instantiated
        // objects.
        foreach (var d in drops) Assert.NotNull(GameObject.Find(d + "(Clone)"));
        Host.Run(2f);
        // Unity's overloaded == makes a destroyed object compare equal to null.
        Assert.True(enemy == null, "destroyed");
    }
}
