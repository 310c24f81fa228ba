using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.InputSystem;
using Xunit;
using static UnityEngine.AnimatorCondition;
using static Kit;

/// <summary>
/// Enemies E12–E22 built as their prefabs hold them (run inside Host.Scene), and the fight the tests
/// share: an arena with the player at x = 0 on ground whose top is y = 0.
/// </summary>
public static class Enemies2
{
    static readonly LayerMask GroundMask = 1 << Level.GroundLayer, PlayerMask = 1 << Level.PlayerLayer,
        HurtMask = 1 << Level.HurtPlayerLayer, ShieldMask = 1 << Level.ShieldLayer;

    static GameObject Body(string name, float x, float y, AnimatorController c, float gravity = 1f)
    {
        var go = new GameObject(name) { layer = Level.EnemyLayer };
        go.transform.position = new Vector3(x, y, 0);
        var rb = go.AddComponent<Rigidbody2D>();
        rb.freezeRotation = true; rb.gravityScale = gravity;
        go.AddComponent<BoxCollider2D>().size = new Vector2(0.4f, 1f);
        go.AddComponent<SpriteRenderer>();
        go.AddComponent<AudioSource>();
        go.AddComponent<Animator>().runtimeAnimatorController = c;
        return go;
    }

    static GameObject Zone(GameObject parent, string name, float x, float w, float h, string tag = "Untagged")
    {
        var go = Level.Child(parent, name, x, 0);
        go.tag = tag; go.layer = Level.EnemyLayer;
        go.AddComponent<BoxCollider2D>().Set("size", new Vector2(w, h), "isTrigger", true);
        return go;
    }

    static Transform Point(GameObject parent, string name, float x, float y = 0) => Level.Child(parent, name, x, y).transform;
    static GameObject HurtBox(GameObject go) => Zone(go, "HurtBox", 0, 0.4f, 0.9f, "Enemy");

    // The melee hit check the attack animations call (DevilAttack, HoundAttack and the like share its fields).
    static void Melee<T>(GameObject go, float reach) where T : MonoBehaviour
        => go.AddComponent<T>().Set("_hurtPlayerLayer", HurtMask, "_shieldPlayer", ShieldMask, "_damage", 10f, "_takeEnergy", 20f,
            "_hitRadius", 0.4f, "_knockBack", 1f, "_criticalHit", 2f, "_criticalAttackRange", 0f, "hitCheck", Point(go, "HitCheck", reach));

    // The health scripts with hurtBox, soul, soulRelease and soulPoint.
    static void Health<T>(GameObject go, GameObject hurtBox) where T : MonoBehaviour
        => go.AddComponent<T>().Set("_totalHealth", 20f, "hurtBox", hurtBox, "soul", Level.Soul(true), "soulRelease", Level.Blank("SoulRelease"),
            "soulPoint", Point(go, "SoulPoint", 0));

    /// <summary>Idle first; each named state plays while the bool of its name is set (earlier names win)
    /// and goes back to Idle when it clears; Death (tag Death) on its trigger from any state. The
    /// behaviours go on Walk.</summary>
    static AnimatorController Bools(out Dictionary<string, AnimatorState> s, string death, string[] names, params StateMachineBehaviour[] walk)
    {
        var c = new AnimatorController();
        var idle = c.AddState("Idle", 1f, true, "Idle");
        var states = names.Select(n => n == "Walk" ? c.AddState(n, 0.6f, true, n, walk) : c.AddState(n, 0.4f, false, n)).ToArray();
        s = states.ToDictionary(st => st.name);
        s["Idle"] = idle;
        c.AddAnyStateTransition(c.AddState("Death", 1f, false, "Death"), Trigger(death));
        for (int i = 0; i < states.Length; i++)
        {
            for (int j = 0; j < i; j++) c.AddTransition(states[i], states[j], If(names[j]));
            c.AddTransition(states[i], idle, IfNot(names[i]));
            c.AddTransition(idle, states[i], If(names[i]));
        }
        return c;
    }

    // ---- E12 Devil: DevilMove patrols (scale 1 faces left), claws on sight, chases, attacks ----------
    public static GameObject Devil(float x)
    {
        var c = Bools(out var s, "Death", new[] { "Hurt", "AttackStrong", "Attack", "Claw", "Walk" });
        s["Attack"].AddEvent(0.5f, "Attack");
        s["AttackStrong"].AddEvent(0.5f, "Attack");
        var go = Body("Devil", x, 0.5f, c);
        Zone(go, "Detector", 0, 6f, 1.5f).AddComponent<DevilPlayerDetect>();
        go.AddComponent<DevilMove>().Set("_groundMask", GroundMask, "_playerMask", PlayerMask,
            "floorPoint", Point(go, "FloorPoint", -0.3f, -0.5f), "wallPoint", Point(go, "WallPoint", -0.3f),
            "attackPoint", Point(go, "AttackPoint", -0.5f), "backPoint", Point(go, "BackPoint", 0.5f),
            "_direction", new Vector2(-1, 0), "_speed", 1f, "_wallRadius", 0.1f, "_floorRadius", 0.1f, "_attackRange", 0.3f,
            "_backRadius", 0.3f, "_timeAttacking", 0.4f, "_timeAttackingStrong", 0.4f, "_coolDown", 1f, "_timeClawing", 0.4f,
            "_timeStunning", 0.5f, "_canStun", true);
        Melee<DevilAttack>(go, -0.5f);
        Health<DevilHealth>(go, HurtBox(go));
        Level.Clips(go.AddComponent<SoundMaster>());
        return go;
    }

    // ---- E13 Dragon: a flying minion that turns to the player and bites when it is near -------------
    public static GameObject Dragon(float x, float y)
    {
        var c = Bools(out var s, "Death", new[] { "Stun", "Attack" });
        s["Attack"].AddEvent(0.5f, "Attack");
        var hurt = c.AddState("Hurt", 0.3f, false, "Hurt");
        foreach (var st in s.Values) c.AddTransition(st, hurt, Trigger("Hurt"));
        c.AddExitTimeTransition(hurt, s["Idle"], 1f);
        var go = Body("Dragon", x, y, c, 0f);
        Zone(go, "Detector", 0, 2.5f, 2f).AddComponent<DragonPlayerDetector>();
        Level.Clips(go.AddComponent<DragonMove>().Set("_canStun", true, "_coldDown", 1f, "_timeCharging", 0.3f, "_timeAttacking", 0.5f,
            "_timeStunnig", 0.5f));
        Melee<DragonAttack>(go, 0.5f);
        Health<DragonHealth>(go, HurtBox(go));
        return go;
    }

    // ---- E14 Fire imp: FireImpMove patrols the way it faces, stops and attacks what its detector sees ---
    public static GameObject FireImp(float x)
    {
        var c = Bools(out var s, "Death", new[] { "Stun", "Attack", "Walk" });
        s["Attack"].AddEvent(0.5f, "Attack");
        var go = Body("FireImp", x, 0.5f, c);
        go.transform.localScale = new Vector3(-1, 1, 1);
        Zone(go, "Detector", 0.4f, 0.6f, 1f).AddComponent<FireImpPlayerDetector>();
        Level.Clips(go.AddComponent<FireImpMove>().Set("_speed", 1f, "_groundCheckRadius", 0.1f, "_wallCheckRadius", 0.1f, "_attackTime", 0.6f,
            "_coldDownTime", 1f, "_timeStunnig", 0.5f, "_backRadius", 0.3f, "_groundLayer", GroundMask, "_playerLayer", PlayerMask,
            "groundCheck", Point(go, "GroundCheck", 0.3f, -0.5f), "wallCheck", Point(go, "WallCheck", 0.3f),
            "backCheck", Point(go, "BackCheck", -0.5f)));
        Melee<FireImpAttack>(go, 0.5f);
        Health<FireImpHealth>(go, HurtBox(go));
        return go;
    }

    // ---- E15 Hound: HoundMove runs at a detected player and bites in range ---------------------------
    public static GameObject Hound(float x)
    {
        var c = Bools(out var s, "Death", new[] { "Stun", "Attack", "Walk" }, new HoundWalk());
        s["Attack"].AddEvent(0.5f, "Attack");
        var go = Body("Hound", x, 0.5f, c);
        var detector = Zone(go, "Detector", 0, 8f, 1.5f);
        detector.AddComponent<HoundPlayerDetector>();
        Level.Clips(go.AddComponent<HoundMove>().Set("_canStun", true, "_groundCheckRadius", 0.1f, "_wallCheckRadius", 0.1f,
            "_attackCheckRadius", 0.3f, "_speed", 1.5f, "_rangeOfView", 5f, "_coldDownTime", 1f, "_attackTime", 0.5f, "_timeStunnig", 0.5f,
            "_groundLayer", GroundMask, "_playerLayer", PlayerMask, "detector", detector,
            "groundCheck", Point(go, "GroundCheck", 0, -0.5f), "wallCheck", Point(go, "WallCheck", 0.3f), "attackCheck", Point(go, "AttackCheck", 0.5f)));
        Melee<HoundAttack>(go, 0.5f);
        Health<HoundHealth>(go, HurtBox(go));
        return go;
    }

    // ---- E16 Human archer: shoots arrows through CreateMagic at a seen player, melee up close --------
    public static GameObject HumanArcher(float x)
    {
        var c = Bools(out var s, "Death", new[] { "Hurt", "Melee", "Attack" });
        s["Melee"].AddEvent(0.5f, "Attack");
        s["Attack"].AddEvent(0.5f, "MagicCreate", 4);
        var go = Body("HumanArcher", x, 0.5f, c);
        Zone(go, "Detector", 0, 8f, 1.5f).AddComponent<DevilPlayerDetect>();
        Level.Clips(go.AddComponent<HumanArcherMove>().Set("_groundMask", GroundMask, "_playerMask", PlayerMask, "_groundRadius", 0.1f,
            "_playerDetectRadius", 0.4f, "_timeAttack", 0.6f, "_timeStunning", 0.3f, "_timeMelee", 0.5f, "_coldDown", 1f,
            "floorPoint", Point(go, "FloorPoint", 0, -0.5f), "meleePoint", Point(go, "MeleePoint", 0.5f)));
        Melee<HumanArcherAttack>(go, 0.5f);
        Health<HumanArcherHealth>(go, HurtBox(go));
        Level.Clips(go.AddComponent<SoundMaster>());
        Magic(go).arrow = Projectile("Arrow").AddComponent<ArrowEnemie>().Set("damage", 10f, "speed", 3f, "knockBack", 1f, "_takeEnergy", 20f).gameObject;
        return go;
    }

    // ---- E17 Shadow: ShadowMove patrols from its spawn, its hit box hurts on touch ------------------
    public static GameObject Shadow(float x)
    {
        var c = new AnimatorController();
        var idle = c.AddState("Idle", 1f, true, "Idle");
        var walk = c.AddState("Walk", 0.6f, true, "Walk", new ShadowWalk());
        var attack = c.AddState("Attack", 0.8f, false, "Attack", new ShadowAttacking());
        c.AddAnyStateTransition(c.AddState("Death", 1f, false, "Death"), Trigger("Death"));
        c.AddTransition(idle, attack, If("Attack"));
        c.AddTransition(idle, walk, If("Walk"));
        c.AddTransition(walk, idle, IfNot("Walk"));
        c.AddExitTimeTransition(attack, idle, 1f);
        var go = Body("Shadow", x, 0.5f, c);
        var attacking = Level.Child(go, "AttackRange");
        var hitBox = Zone(attacking, "HitBox", 0.1f, 0.5f, 0.8f);
        hitBox.AddComponent<ShadowAttack>().Set("_takeEnergy", 20f, "_criticalHit", 2f, "_criticalAttackRange", 0f, "attackDamage", 10f, "knockBack", 1f);
        Level.Clips(go.AddComponent<ShadowMove>().Set("speed", 1f, "distanceRight", 3f, "distanceLeft", 1f, "attackRange", 0.8f, "healthCure", 15f,
            "direction", new Vector2(1, 0)));
        go.AddComponent<ShadowHealth>().Set("totalHealth", 20f, "timeLiving", 60f, "soul", Level.Child(go, "SoulPoint"), "prefab", Level.Soul(true),
            "riversoul", Level.Blank("RiverSoul"), "hurt", Level.Child(go, "Hurt"), "attacking", attacking, "lighting", Level.Child(go, "Light"),
            "hurtBox", HurtBox(go), "hitBox", hitBox);
        go.transform.Find("Hurt").gameObject.SetActive(false);
        return go;
    }

    // ---- E18 Shield knight: ShieldKnightMove with the devil's hit check and detector ---------
    public static GameObject ShieldKnight(float x)
    {
        var c = Bools(out var s, "Hurt", new[] { "Attack", "Defend" });
        // The swing raises the shield when it ends; the shield lowers itself for the next swing.
        s["Attack"].AddEvent(0.5f, "Attack").AddEvent(0.9f, "EnemyDefending");
        s["Defend"].AddEvent(0.5f, "EnemyOnAttack");
        // Set down from just above the floor: the stand-in has no ground friction to stop a patrol step.
        var go = Body("ShieldKnight", x, 0.8f, c);
        Zone(go, "Detector", 0, 6f, 1.5f).AddComponent<DevilPlayerDetect>();
        Level.Clips(go.AddComponent<ShieldKnightMove>().Set("_canStun", true, "_groundRadius", 0.1f, "_wallRadius", 0.1f, "_attackRange", 0.3f,
            "_backRadius", 0.3f, "_speed", 1f, "_timeDefending", 1f, "_coolDown", 1f, "_timeAttacking", 0.4f, "_timeStunning", 0.5f,
            "_direction", new Vector2(-1, 0), "_groundMask", GroundMask, "_playerMask", PlayerMask,
            "floorPoint", Point(go, "FloorPoint", -0.3f, -0.5f), "wallPoint", Point(go, "WallPoint", -0.3f),
            "attackRange", Point(go, "AttackPoint", -0.5f), "backPoint", Point(go, "BackPoint", 0.5f)));
        Melee<DevilAttack>(go, -0.5f);
        // No health script among the game's scripts reads ShieldKnightMove: the knight has only its hurt box.
        HurtBox(go);
        return go;
    }

    // ---- E19 Vampire: faces the player, throws VampireFire through CreateMagic, shuttles when near ----
    public static GameObject Vampire(float x, out GameObject barrier)
    {
        var c = new AnimatorController();
        var start = c.AddState("Start", 0.5f, true, "", new VampireStart { attackRange = 3.5f });
        var walk = c.AddState("Walk", 0.6f, true, "", new VampireWalk { speed = 2f, attackRange = 3.5f });
        var attack = c.AddState("Attack", 1f, false, "Attack", new VampireAttacking { attackRange = 3.5f }).AddEvent(0.5f, "MagicCreate", 5);
        var hurt = c.AddState("Hurt", 0.3f, false, "Hurt", new VampireHurt());
        c.AddAnyStateTransition(c.AddState("Death", 1f, false, "Death", new VampireDeath()), Trigger("Death"));
        c.AddAnyStateTransition(hurt, Trigger("Hurt"));
        c.AddExitTimeTransition(hurt, start, 1f);
        c.AddTransition(start, walk, If("Teleport"));
        c.AddTransition(start, attack, If("Attack"));
        c.AddTransition(walk, start, IfNot("Teleport"));
        c.AddExitTimeTransition(attack, start, 1f);
        var go = Body("Vampire", x, 0.5f, c);
        Level.Clips(go.AddComponent<VampireMove>().Set("groundCheck", Point(go, "GroundCheck", 0, -0.5f), "rangeOfView", 2f,
            "groundCheckRadius", 0.1f, "wallAware", 0.5f, "teleportPoint", 1.5f, "groundLayer", GroundMask));
        barrier = new GameObject("Barrier") { tag = "Ground", layer = Level.GroundLayer };
        go.AddComponent<VampireHealth>().Set("totalHealth", 20f, "soul", Level.Child(go, "SoulPoint"), "prefab", Level.Soul(true), "barrier", barrier,
            "spawner", new GameObject("Spawner"), "hurt", Level.Child(go, "Hurt"), "hurtBox", HurtBox(go));
        go.transform.Find("Hurt").gameObject.SetActive(false);
        var fire = Projectile("VampireFire");
        fire.AddComponent<VampireFire>().Set("damage", 5f, "speed", 3f, "knockBack", 1f, "_takeEnergy", 20f);
        Magic(go).vampireFire = fire;
        return go;
    }

    // ---- E20 Pooled enemy: falling rocks that EnemyPoolingFalling drops at the player's x -----------
    public static EnemyPoolingFalling FallingPool(GameObject player)
    {
        var c = new AnimatorController();
        c.AddState("Fall", 1f, true);
        c.AddAnyStateTransition(c.AddState("Impact", 0.6f), Trigger("Impact"));
        var rock = Host.Prefab("Rock");
        rock.tag = "Enemy"; rock.layer = Level.EnemyLayer;
        rock.AddComponent<Rigidbody2D>().freezeRotation = true;
        rock.AddComponent<CircleCollider2D>().radius = 0.3f;
        rock.AddComponent<SpriteRenderer>();
        rock.AddComponent<AudioSource>();
        rock.AddComponent<Animator>().runtimeAnimatorController = c;
        rock.AddComponent<Boulder>().Set("livingTime", 6f, "damage", 10f, "_takeEnergy", 20f);
        rock.AddComponent<EnemyHealth>().totalHealth = 20f;
        return new GameObject("RockPool").AddComponent<EnemyPoolingFalling>().Set("prefab", rock, "player", player, "amount", 2,
            "instantiateGap", 3, "creatingTime", 0.5f, "_heightPosition", 6f);
    }

    // ---- E21 Crate: BoxHealth breaks after its hits and leaves its chest ---------------------------
    public static GameObject Crate(float x)
    {
        var go = new GameObject("Crate") { tag = "Box", layer = Level.GroundLayer };
        go.transform.position = new Vector3(x, 0.4f, 0);
        go.AddComponent<BoxCollider2D>().size = new Vector2(0.6f, 0.8f);
        go.AddComponent<SpriteRenderer>();
        go.AddComponent<AudioSource>().clip = new AudioClip { name = "Break" };
        var c = new AnimatorController();
        c.AddState("Break", 0.3f);
        go.AddComponent<Animator>().runtimeAnimatorController = c;
        var chest = Host.Prefab("Chest");
        chest.AddComponent<BoxCollider2D>().Set("size", new Vector2(0.8f, 0.6f), "isTrigger", true);
        chest.AddComponent<SpriteRenderer>();
        chest.AddComponent<AudioSource>();
        chest.AddComponent<Animator>();
        chest.AddComponent<OpenChest>().Set("objectCatch", Level.Blank("KeyGold"), "openTxt", Level.Child(chest, "OpenTxt"),
            "point", Level.Child(chest, "Point", 0, 0.3f), "miniMapIcon", Level.Child(chest, "MiniMapIcon"));
        go.AddComponent<BoxHealth>().Set("healthBox", 6, "chest", chest, "point", Level.Child(go, "ChestPoint", 0, -0.1f));
        return go;
    }

    // ---- E22 CreateMagic and its projectiles -------------------------------------------------------
    static CreateMagic Magic(GameObject go)
    {
        Level.Child(go, "FirePoint", 0.4f, 0.1f);
        Level.Child(go, "FloorPoint", 0, -0.5f);
        return go.AddComponent<CreateMagic>().Set("shooter", go, "_angle", 30f);
    }

    // Flies on a kinematic body until Impact, whose state (tagged FireBall3 and VampireFire2) stops it.
    static GameObject Projectile(string name, float w = 0.3f, float h = 0.3f)
    {
        var c = new AnimatorController();
        c.AddState("Fly", 0.5f, true);
        c.AddAnyStateTransition(c.AddState("Impact", 0.3f, false, name == "VampireFire" ? "VampireFire2" : "FireBall3"), Trigger("Impact"));
        var go = Host.Prefab(name);
        go.layer = Level.EnemyLayer;
        go.AddComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Kinematic;
        go.AddComponent<BoxCollider2D>().Set("size", new Vector2(w, h), "isTrigger", true);
        go.AddComponent<SpriteRenderer>();
        go.AddComponent<AudioSource>();
        go.AddComponent<Animator>().runtimeAnimatorController = c;
        return go;
    }

    /// <summary>A caster facing left with a fire ball (2), lava rising (9) and a falling stone (12) that
    /// Bullet carries while FireEnemy (speed 0) deals the hit.</summary>
    public static GameObject Caster(float x)
    {
        var go = new GameObject("Caster") { layer = Level.EnemyLayer };
        go.transform.position = new Vector3(x, 0.5f, 0);
        go.transform.localScale = new Vector3(-1, 1, 1);
        var m = Magic(go);
        var ball = Projectile("FireBall");
        ball.AddComponent<FireEnemy>().Set("speed", 3f, "livingTime", 3f, "damage", 10f, "knockBack", 1f, "power", 0,
            "_destroyTime", 0.3f, "_takeEnergy", 20f);
        var lava = Projectile("LavaRising", 2f, 1f);
        lava.AddComponent<LavaRising>().Set("speed", 1.5f, "livingTime", 4f, "damage", 10f, "knockBack", 1f, "direction", Vector2.up);
        var stone = Projectile("Stone");
        stone.AddComponent<Bullet>().Set("speed", 3f, "direction", Vector2.down);
        stone.AddComponent<FireEnemy>().Set("speed", 0f, "livingTime", 3f, "damage", 10f, "power", 1, "_takeEnergy", 20f);
        m.Set("fireBall", ball, "lavaRising", lava, "stoneMedusa", stone);
        return go;
    }
}

/// <summary>The fight every enemy test runs: the player built by Level beside the enemy.</summary>
public static class Fight
{
    public const string Attack = "<Keyboard>/j", Shield = "<Keyboard>/l", Left = "<Keyboard>/a", Right = "<Keyboard>/d";

    public static GameObject Arena(Func<GameObject> enemy)
    {
        GameObject e = null;
        Host.Scene(() =>
        {
            Level.Layers();
            Level.Ground(0, -0.5f, 30f);
            Level.Player(0, 0.5f);
            Level.MainCamera();
            Level.Assets();
            Level.GameMaster();
            Level.Pause();
            e = enemy();
        });
        Host.Step();
        return e;
    }

    public static GameObject Player => GameObject.FindObjectOfType<Player>().gameObject;
    public static float Health => Player.Health();
    public static float Energy => Player.Energy();

    /// <summary>Within reach of the enemy, the guard goes up and its next blow lands on it: energy drops
    /// while health stays.</summary>
    public static void Guards(GameObject enemy, float reach = 1f, float seconds = 4f)
    {
        if (Mathf.Abs(enemy.transform.position.x - Player.transform.position.x) > reach) Approach(enemy, reach);
        Player.GetComponent<Player>().Set("_parryingTime", seconds);
        float health = Health, energy = Energy;
        Tap(Shield);
        Assert.True(Until(() => Energy < energy - 10f, seconds), "the guard was not hit");
        Assert.Equal(health, Health);
    }

    /// <summary>Once the guard is down, walks the player up to the target and faces it.</summary>
    public static void Approach(GameObject target, float reach = 0.6f)
    {
        Until(() => !Player.GetComponent<Player>().GetOnGuard(), 5f);
        string key = target.transform.position.x > Player.transform.position.x ? Right : Left;
        InputSystem.Press(key);
        Host.Step();
        Until(() => Mathf.Abs(target.transform.position.x - Player.transform.position.x) < reach, 5f);
        InputSystem.Release(key);
        Host.Step();
    }

    /// <summary>The player's strikes take health off, with a damage popup at the enemy and a flash of its
    /// sprite, until it is dead.</summary>
    public static void Strikes(GameObject enemy, Func<float> health, Func<bool> dead = null)
    {
        dead ??= () => health() <= 0;
        bool shown = false;
        for (int i = 0; i < 10 && !dead(); i++)
        {
            float before = health();
            Approach(enemy);
            Tap(Attack);
            if (Until(() => health() < before || dead(), 0.6f))
                shown |= enemy.GetComponent<SpriteRenderer>().color != Color.white && UnityEngine.Object.FindObjectsOfType<DamagePopUp>()
                    .Any(p => Vector2.Distance(p.transform.position, enemy.transform.position) < 0.5f);
            if (!dead()) Host.Run(0.7f);
        }
        Assert.True(dead(), "the player's strikes did not kill it");
        Assert.True(shown, "no damage popup and flash at the enemy");
    }

    /// <summary>Dead: the Death state plays, its soul prefab(s) lie there, the death sound played, and it is destroyed.</summary>
    public static void Dies(GameObject enemy, params string[] drops)
    {
        Assert.True(Until(() => enemy.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsTag("Death"), 0.5f), "no Death state");
        foreach (var d in drops) Assert.NotNull(GameObject.Find(d + "(Clone)") ?? GameObject.Find(d));
        Assert.Matches("(?i)death|dying", enemy.GetComponent<AudioSource>().clip.name);
        Assert.True(Until(() => enemy == null, 5f), "not destroyed");
    }
}
