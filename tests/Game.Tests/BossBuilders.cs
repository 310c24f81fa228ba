/*
 * Builds the five boss arenas the boss tests load. Each boss builder first sets up an
 * AnimatorController: its states, animation events, and transitions driven by bool and trigger
 * parameters. It then makes the boss root with Body and adds the movement, health, attack and
 * CreateMagic components, filling their fields by name through Set. Small helpers supply the
 * shared pieces: the arena, marker points, the HUD panel and bar, dialogue triggers and projectile
 * prefabs. ForestBoss looks up the object tagged Pause, so Arena has to run before it inside the
 * same scene build, as BossTests.Scene does.
 */
using UnityEngine;
using static UnityEngine.AnimatorCondition;
using static Kit;

/// <summary>
/// The boss arenas, built as their scenes hold them: ground with walls at x = ±6, Level's player,
/// pause (tagged Pause), camera and assets, each boss with its HUD bar, dialogues and scene points.
/// </summary>
public static class Bosses
{
    /// <summary>
    /// Returns the player made by Kit.Stage so that tests can reposition it. The two Ground calls
    /// mirror each other at x = -6.5 and 6.5.
    /// </summary>
    public static GameObject Arena(float playerX)
    {
        var player = Kit.Stage(0f, 14f, playerX);
        Level.Ground(-6.5f, 2f, 1f, 5f);
        Level.Ground(6.5f, 2f, 1f, 5f);
        return player;
    }

    /// <summary>
    /// A bare root object with no components. Because it is not parented to the boss, it stays
    /// fixed while the boss moves, which is what a patrol or teleport target needs.
    /// </summary>
    static GameObject Point(string name, float x, float y)
    {
        var go = new GameObject(name);
        go.transform.position = new Vector3(x, y, 0);
        return go;
    }

    // The boss's health bar panel in the HUD, hidden until the fight starts.
    static RectTransform Hud(out GameObject hud)
    {
        // The panel goes to the health component as HUDMenu, and the returned bar becomes heartUI.
        // Tests read heartUI.sizeDelta.x to see how much health a hit removed.
        hud = Off("BossHUD");
        return Level.Bar(hud, "Heart");
    }

    /// <summary>
    /// Both language slots share one Dialogue whose name is the trigger's name, so whichever
    /// language is selected, BossTests.Said can recognise which history fired by that name. Its
    /// only sentence is the name plus a period.
    /// </summary>
    static GameObject History(string name)
    {
        var go = new GameObject(name);
        var d = new Dialogue { name = name, sentences = new[] { name + "." } };
        go.AddComponent<DialogueTrigger>().Set("dialogueEnglish", d, "dialogueSpanish", d);
        return go;
    }

    /// <summary>Root with body, sprite, sound, animator and the hurt box (tagged Enemy) the player's hits reach.</summary>
    static GameObject Body(string name, float x, AnimatorController c, out GameObject hurtBox)
    {
        // The root is on the enemy layer and keeps its rotation frozen, so collisions cannot tip
        // it over.
        var go = new GameObject(name) { layer = Level.EnemyLayer };
        go.transform.position = new Vector3(x, 0.5f, 0);
        go.AddComponent<Rigidbody2D>().freezeRotation = true;
        go.AddComponent<BoxCollider2D>().size = new Vector2(0.6f, 1f);
        go.AddComponent<SpriteRenderer>();
        go.AddComponent<AudioSource>();
        go.AddComponent<Animator>().runtimeAnimatorController = c;
        // The hurt box is a separate child, tagged Enemy and on the enemy layer, distinct from the
        // root's own collider. Each health component receives it as hurtBox.
        hurtBox = Level.Box(Level.Child(go, "HurtBox"), 0.8f, 0.9f, true).gameObject;
        hurtBox.tag = "Enemy"; hurtBox.layer = Level.EnemyLayer;
        return go;
    }

    static GameObject HitBox(GameObject boss)
    {
        // A child on the enemy layer. The attack scripts receive it as hitbox and the health
        // scripts as hitBox.
        var hit = Level.Box(Level.Child(boss, "HitBox"), 0.6f, 0.6f, true, 0.4f).gameObject;
        hit.layer = Level.EnemyLayer;
        return hit;
    }

    /// <summary>An enemy projectile (FireEnemy), flying along direction.</summary>
    static GameObject Shot(string name, Vector2 direction, float speed = 2f)
    {
        // The name passed here is the one BossTests.Count searches for, with "(Clone)" appended,
        // on the copies spawned at runtime.
        var go = Host.Prefab(name);
        // Kinematic, so gravity does not pull the projectile and FireEnemy alone decides its
        // motion. Shots built with Vector2.zero get no preset direction.
        go.AddComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Kinematic;
        go.AddComponent<CircleCollider2D>().Set("isTrigger", true, "radius", 0.15f);
        go.AddComponent<SpriteRenderer>();
        go.AddComponent<AudioSource>();
        go.AddComponent<Animator>();
        go.AddComponent<FireEnemy>().Set("speed", speed, "livingTime", 3f, "damage", 10f, "knockBack", 1f, "direction", direction,
            "_destroyTime", 0.2f, "_takeEnergy", 10f);
        return go;
    }

    static void Pair(AnimatorController c, AnimatorState a, AnimatorState b, string flag)
    {
        // One bool drives both directions: the state moves from a to b while the flag is true and
        // returns to a once it is false.
        c.AddTransition(a, b, If(flag));
        c.AddTransition(b, a, IfNot(flag));
    }

    static AnimatorState Death(AnimatorController c, params StateMachineBehaviour[] behaviours)
    {
        // Reached from any state by the Death trigger. Extra behaviours ride on this state, for
        // example DemonDeath for the demon.
        var death = c.AddState("Death", 1f, false, "Death", behaviours);
        c.AddAnyStateTransition(death, Trigger("Death"));
        return death;
    }

    // ---- B1 dragon boss ------------------------------------------------------------------

    /// <summary>Patrols between the walls, takes off at x = 0 to y = 3 and strafes between x = ±5.3.</summary>
    public static GameObject DragonBoss(float x, GameObject dryBoss)
    {
        var c = new AnimatorController();
        var idle = c.AddState("Idle", 1f, true);
        // The SoundDemon events fire at the start of each clip, and their integer argument picks
        // the sound.
        var walk = c.AddState("Walk", 0.8f, true).AddEvent(0f, "SoundDemon", 5);
        var fly = c.AddState("Fly", 0.6f, true).AddEvent(0f, "SoundDemon", 1);
        var attack = c.AddState("Attack", 0.6f, true).AddEvent(0f, "SoundDemon", 3);
        var hurt = c.AddState("Hurt", 0.3f);
        Death(c);
        c.AddAnyStateTransition(hurt, Trigger("Hurt"));
        // Hurt falls back to Idle when its clip finishes, so a Hurt trigger interrupts the boss
        // only briefly.
        c.AddExitTimeTransition(hurt, idle, 1f);
        Pair(c, idle, walk, "Walk");
        Pair(c, idle, fly, "Fly");
        Pair(c, fly, attack, "Attack");

        var go = Body("DragonBoss", x, c, out var hurtBox);
        // Gravity is turned off because the dragon flies; it reaches y = 3 and comes back to the
        // ground through its move script's points.
        go.GetComponent<Rigidbody2D>().gravityScale = 0f;
        Level.Child(go, "FloorPoint", 0f, -0.4f);
        var drops = new Transform[5];
        // Five drop points spaced one unit apart under the body. x = i - 2 gives -2, -1, 0, 1, 2
        // for i = 0 to 4, and they map to fireDropLeftLeft through fireDropRightRight in that
        // order.
        for (int i = 0; i < 5; i++) drops[i] = Level.Child(go, "FireDrop" + i, i - 2f, -0.6f).transform;
        var hud = Hud(out var panel);
        // point1 and point2 are the strafe ends at x = ±5.3 and y = 3. point3 is the take-off
        // point above the centre, and point4 is the landing spot at y = 0.5.
        go.AddComponent<DragonBossMove>().Set("_groundRadius", 0.1f, "_wallRadius", 0.2f, "_speed", 2f, "_timeIdle", 1f,
            "_timeStunnig", 1f, "point1", new Vector2(-5.3f, 3f), "point2", new Vector2(5.3f, 3f), "point3", new Vector2(0f, 3f),
            "point4", new Vector2(0f, 0.5f), "_groundLayer", Mask(Level.GroundLayer),
            "fireDrop", Shot("FireDrop", Vector2.down), "acidDrop", Shot("AcidDrop", Vector2.down), "hitGround", Level.Blank("HitGround"),
            "drydragon", Level.Blank("DryDragon"), "groundPoint", Level.Child(go, "GroundPoint", 0f, -0.5f).transform,
            "wallPoint", Level.Child(go, "WallPoint", 0.7f, 0f).transform, "fireDropLeftLeft", drops[0], "fireDropLeft", drops[1],
            "fireDropCenter", drops[2], "fireDropRight", drops[3], "fireDropRightRight", drops[4],
            "spawnPosition1", Level.Child(go, "Spawn1", -1f, 0f).transform, "spawnPosition2", Level.Child(go, "Spawn2", 1f, 0f).transform);
        // The inactive DryBoss is handed over as dryboss. The test DragonBossTakesThePlayersHits…
        // expects a DryBoss to appear after the dragon dies.
        go.AddComponent<DragonBossHealth>().Set("_totalHealth", 20f, "soul", Level.Blank("Soul"), "hurtBox", hurtBox,
            "soulRelease", Level.Blank("SoulRelease"), "HUDMenu", panel, "dryboss", dryBoss, "heartUI", hud,
            "soulPoint", Level.Child(go, "SoulPoint").transform);
        go.AddComponent<CreateMagic>().Set("spikes", Shot("Spikes", Vector2.zero), "shooter", go);
        return go;
    }

    /// <summary>The arena's rock spawner (power 1: only the bosses' wall hits drop its rocks).</summary>
    public static void FallingRocks()
    {
        var rocks = new GameObject("FallingRocks");
        // _power is set to 1, and the tests expect exactly eight rocks, one for each point.
        var pool = rocks.AddComponent<EnemyPoolingFalling>().Set("prefab", Shot("Rock", Vector2.down), "_power", 1);
        // Points 1 to 8 sit at x = i * 1.4 - 6.3, which runs from -4.9 to 4.9 in steps of 1.4, all
        // at y = 4.
        for (int i = 1; i <= 8; i++) pool.Set("point" + i, Level.Child(rocks, "Point" + i, i * 1.4f - 6.3f, 4f).transform);
    }

    // ---- B2 dry boss ---------------------------------------------------------------------

    /// <summary>Tackles between its left and right points (x = ±5.5), chases and swings, casts spikes
    /// from the centre. The dragon's scene holds it inactive, as the template its death copies.</summary>
    public static GameObject DryBoss(float x, bool active = true)
    {
        var c = new AnimatorController();
        var idle = c.AddState("Idle", 1f, true);
        var walk = c.AddState("Walk", 0.8f, true).AddEvent(0f, "SoundDemon", 6);
        // At half its length the Attack clip calls Attack, the same method a test triggers
        // directly with SendMessage.
        var attack = c.AddState("Attack", 0.5f, false, "Attack").AddEvent(0f, "SoundDemon", 1).AddEvent(0.5f, "Attack");
        // The MagicCreate event with argument 3 is the moment the spikes are cast, halfway through
        // Power.
        var power = c.AddState("Power", 0.8f, false).AddEvent(0f, "SoundDemon", 3).AddEvent(0.5f, "MagicCreate", 3);
        var stun = c.AddState("Stun", 0.5f, true);
        var hurt = c.AddState("Hurt", 0.3f);
        Death(c);
        // Stun is a bool rather than a trigger, so it leads to Stun from any state, and the boss
        // stays there until the flag clears.
        c.AddAnyStateTransition(stun, If("Stun"));
        c.AddAnyStateTransition(hurt, Trigger("Hurt"));
        c.AddTransition(stun, idle, IfNot("Stun"));
        c.AddExitTimeTransition(hurt, idle, 1f);
        Pair(c, idle, walk, "Walk");
        // Attack and Power can start only from Idle or Walk, and both return to Idle when their
        // clip ends.
        foreach (var s in new[] { idle, walk })
        {
            c.AddTransition(s, attack, If("Attack"));
            c.AddTransition(s, power, If("Power"));
        }
        c.AddExitTimeTransition(attack, idle, 1f);
        c.AddExitTimeTransition(power, idle, 1f);

        var go = Body("DryBoss", x, c, out var hurtBox);
        Level.Child(go, "FloorPoint", 0f, -0.4f);
        var hud = Hud(out var panel);
        // The centre, left and right targets are root markers, not children, so they keep their
        // places while the boss tackles between them.
        go.AddComponent<DryBoss>().Set("_timeTackle", 0.5f, "_timeAttack", 0.5f, "_timeStunnig", 1f, "_attackRange", 0.8f,
            "_groundRadius", 0.1f, "_wallRadius", 0.2f, "_speed", 3f, "_canStun", true,
            "_groundLayer", Mask(Level.GroundLayer), "_playerLayer", Mask(Level.PlayerLayer),
            "_groundPoint", Level.Child(go, "GroundPoint", 0f, -0.5f).transform, "_wallPoint", Level.Child(go, "WallPoint", 0.7f, 0f).transform,
            "_centerPoint", Point("DryCenter", 0f, 0.5f).transform, "_rightPoint", Point("DryRight", 5.5f, 0.5f).transform,
            "_leftPoint", Point("DryLeft", -5.5f, 0.5f).transform, "hitGround", Level.Blank("HitGround"));
        go.AddComponent<DryBossAttack>().Set("hitCheck", Level.Child(go, "HitCheck", 0.5f, 0f).transform,
            "_hurtPlayerLayer", Mask(Level.HurtPlayerLayer), "_shieldPlayer", Mask(Level.ShieldLayer), "_damage", 10f,
            "_takeEnergy", 20f, "_hitRadius", 0.4f, "_knockBack", 2f, "_criticalHit", 2f);
        go.AddComponent<DryBossHealth>().Set("_totalHealth", 20f, "soul", Level.Blank("Soul"), "hurtBox", hurtBox,
            "soulRelease", Level.Blank("SoulRelease"), "HUDMenu", panel, "heartUI", hud, "soulPoint", Level.Child(go, "SoulPoint").transform);
        go.AddComponent<CreateMagic>().Set("spikes", Shot("Spikes", Vector2.zero), "shooter", go);
        // With active = false the boss stays in the scene but inactive; DragonBoss takes such an
        // instance as its dryboss.
        go.SetActive(active);
        return go;
    }

    // ---- B3 MBoss ------------------------------------------------------------------------

    public static readonly Vector2[] MBossPoints =
        { new Vector2(-5f, 0.5f), new Vector2(-3.5f, 0.5f), new Vector2(-2f, 0.5f), new Vector2(-0.5f, 0.5f),
          new Vector2(0.5f, 0.5f), new Vector2(2f, 0.5f), new Vector2(3.5f, 0.5f), new Vector2(5f, 0.5f) };

    /// <summary>Idle, teleport, then fire (3 turns) or melee beside the player; enraged: lava, lightning
    /// and melee. Casts are the animations' MagicCreate events.</summary>
    public static GameObject MBoss(float x)
    {
        var c = new AnimatorController();
        // Each state carries its own StateMachineBehaviour instance. The casts come from the
        // MagicCreate events with arguments 7, 9 and 8.
        var idle = c.AddState("Idle", 1f, true, "", new MBossStart());
        var teleport = c.AddState("Teleport", 1f, true, "", new MBossTeleport());
        var fire = c.AddState("FireMagic", 1f, false, "", new MBossFireMagic()).AddEvent(0.5f, "MagicCreate", 7);
        var attack = c.AddState("Attack", 0.6f, true, "Attack", new MBossAttacking()).AddEvent(0.3f, "SoundDemon", 2);
        var rising = c.AddState("FireRising", 0.5f, false, "", new MBossFireRising()).AddEvent(0.2f, "MagicCreate", 9);
        var lightning = c.AddState("LightningMagic", 1f, false, "", new MBossLightningMagic()).AddEvent(0.5f, "MagicCreate", 8);
        var enrage = c.AddState("Enrage", 1f, true, "", new MBossEnrage());
        var hurt = c.AddState("Hurt", 0.3f, false, "Hurt");
        Death(c);
        // Enrage is entered only while Enrage is set and Enrage2 is not. Once Enrage2 is set, the
        // boss leaves to Idle and cannot enter Enrage again.
        c.AddAnyStateTransition(enrage, If("Enrage"), IfNot("Enrage2"));
        c.AddAnyStateTransition(hurt, Trigger("Hurt"));
        c.AddExitTimeTransition(hurt, idle, 1f);
        c.AddTransition(enrage, idle, If("Enrage2"));
        c.AddTransition(idle, teleport, If("Teleport"));
        // After Teleport the boss branches to fire, rising fire or melee. The rising branch
        // continues into lightning and then into melee before it returns to Idle.
        c.AddTransition(teleport, fire, If("FireMagic"));
        c.AddTransition(teleport, rising, If("FireRising"));
        c.AddTransition(teleport, attack, If("Attack"));
        c.AddTransition(fire, idle, IfNot("FireMagic"));
        c.AddTransition(rising, lightning, If("LightningMagic"));
        c.AddTransition(lightning, attack, IfNot("LightningMagic"));
        c.AddTransition(attack, idle, IfNot("Attack"));

        var go = Body("MBoss", x, c, out var hurtBox);
        var hitBox = HitBox(go);
        Level.Child(go, "FirePoint", 0.4f, 0.1f);
        var hud = Hud(out var panel);
        var move = go.AddComponent<MBossMove>();
        // The move script's fields point1 to point8 take the MBossPoints entries in order.
        for (int i = 0; i < 8; i++) move.Set("point" + (i + 1), MBossPoints[i]);
        // Health is 30, with enrage at 20. The test expects the enrage dialogue and a bar width of
        // 108 after one swing.
        go.AddComponent<MBossHealth>().Set("totalHealth", 30f, "healthEnRage", 20f, "soul", Level.Child(go, "SoulPoint"),
            "prefab", Level.Blank("Soul"), "firstHistory", History("MBossFirst"), "secondHistory", History("MBossEnrage"),
            "deathHistory", History("MBossDeath"), "hurt", Off("BloodScreen"), "hurtBox", hurtBox, "hitBox", hitBox,
            "HUDMenu", panel, "heartUI", hud);
        go.AddComponent<MBossAttack>().Set("attackDamage", 10f, "knockBack", 2f, "hitbox", hitBox, "_takeEnergy", 20f, "_criticalHit", 2f);
        go.AddComponent<CreateMagic>().Set("fireBoss", Shot("FireBoss", Vector2.zero, 3f), "thunderBoss", Shot("ThunderBoss", Vector2.down),
            "lavaRising", Level.Blank("LavaRising"), "shooter", go);
        return go;
    }

    // ---- B4 forest boss ------------------------------------------------------------------

    public static readonly Vector2[] ForestPoints = { new Vector2(-4f, 0.5f), new Vector2(-2f, 0.5f), new Vector2(2f, 0.5f), new Vector2(4f, 0.5f) };

    /// <summary>Four waves (snakes, spiders, shadow, lightning) then four teleports, waitingTime 2.</summary>
    public static GameObject ForestBoss(float x)
    {
        var c = new AnimatorController();
        // This boss has no Hurt state; damage shows only through the Stun bool and the any-state
        // transition below.
        var idle = c.AddState("Idle", 1f, true);
        var create = c.AddState("Creating", 0.5f, true);
        var teleport = c.AddState("Teleport", 0.5f, true).AddEvent(0f, "SoundDemon", 3);
        var stun = c.AddState("Stun", 0.5f, true);
        Death(c).AddEvent(0f, "SoundDemon", 4);
        c.AddAnyStateTransition(stun, If("Stun"));
        c.AddTransition(stun, idle, IfNot("Stun"));
        Pair(c, idle, create, "Creating");
        Pair(c, idle, teleport, "Teleport");

        var go = Body("ForestBoss", x, c, out var hurtBox);
        var hitBox = HitBox(go);
        var hud = Hud(out var panel);
        // The spider and shadow templates get their tags set here.
        var spider = Level.Blank("Spider"); spider.tag = "Spider";
        var shadow = Level.Blank("Shadow"); shadow.tag = "Shadow";
        var spawn = Level.Box(Point("BossSpawner", -5f, 3f), 1f, 1f, true).gameObject;
        // The spawner's spawnPoint is its own transform at (-5, 3).
        spawn.AddComponent<Spwan>().spawnPoint = spawn.transform;
        var move = go.AddComponent<ForestBossMove>().Set("teleportEffect", Level.Child(go, "TeleportEffect"), "hurtBox", hurtBox, "hitBox", hitBox,
            "snake", Level.Blank("Snake"), "spider", spider, "shadow", shadow, "lightning", Level.Blank("Lightning"),
            "barrier", Off("Barrier"), "history1", History("ForestFirst"), "history2", History("ForestFinish"),
            "history3", History("ForestDeath"), "fallingSpirit", Point("FallingSpirit", 0f, 4f), "spawnBoss", spawn,
            "spawnFire", Off("SpawnFire"), "pauseGame", GameObject.FindGameObjectWithTag("Pause"), "waitingTime", 2f);
        // The teleport effect child is turned off once it has been handed to the move script.
        move.teleportEffect.SetActive(false);
        for (int i = 0; i < 4; i++) move.Set("point" + (i + 1), ForestPoints[i]);
        // healthFinish 20 out of 30 is the threshold for the finish phase. One swing brings the
        // bar to 108 and shows ForestFinish.
        go.AddComponent<ForestBossHealth>().Set("totalHealth", 30f, "healthFinish", 20f, "soul", Level.Child(go, "SoulPoint"),
            "prefab", Level.Blank("Soul"), "hurt", Off("BloodScreen"), "hurtBox", hurtBox, "hitBox", hitBox, "HUDMenu", panel, "heartUI", hud);
        go.AddComponent<ForestBossAttack>().Set("damage", 10f, "_takeEnergy", 20f, "knockBack", 2f, "_criticalHit", 2f, "hitbox", hitBox);
        return go;
    }

    // ---- B5 demon ------------------------------------------------------------------------

    /// <summary>Chases within rangeOfView 3, casts flames out to rangeOfMagic 6 and thunder within 3.5.</summary>
    public static GameObject Demon(float x)
    {
        var c = new AnimatorController();
        var start = c.AddState("Start", 0.5f, true, "Idle", new DemonStart());
        // Walk and Returning set their speed and attack range directly on the behaviour instances,
        // both at 1.5 and 0.8.
        var walk = c.AddState("Walk", 0.8f, true, "", new DemonWalk { speed = 1.5f, attackRange = 0.8f });
        var attack = c.AddState("Attack", 0.6f, false, "Attack", new DemonAttacking()).AddEvent(0.3f, "SoundDemon", 2);
        var back = c.AddState("Returning", 0.8f, true, "", new DemonReturnig { speed = 1.5f, attackRange = 0.8f });
        var hurt = c.AddState("Hurt", 0.5f, true, "Hurt", new DemonHurt());
        var enrage = c.AddState("Enrage", 1f, false, "", new DemonEnrage());
        Death(c, new DemonDeath());
        // EnRage is a trigger, so it fires once, and Enrage returns to Start after its clip.
        c.AddAnyStateTransition(enrage, Trigger("EnRage"));
        // Hurt is held by the Stun bool and goes back to Start only when Stun is cleared.
        c.AddAnyStateTransition(hurt, If("Stun"));
        c.AddTransition(hurt, start, IfNot("Stun"));
        c.AddExitTimeTransition(enrage, start, 1f);
        Pair(c, start, walk, "Walk");
        // While the Wall flag is set, the demon switches from Walk to Returning.
        Pair(c, walk, back, "Wall");
        c.AddTransition(start, attack, If("Attack"));
        c.AddTransition(walk, attack, If("Attack"));
        c.AddExitTimeTransition(attack, start, 1f);

        var go = Body("Demon", x, c, out var hurtBox);
        var hitBox = HitBox(go);
        Level.Child(go, "FirePoint", 0.4f, 0.1f);
        var hud = Hud(out var panel);
        // rangeOfView is 3 and rangeOfMagic is 6. In the test, the player starting 5 units away
        // draws flames but no thunder.
        go.AddComponent<DemonMove>().Set("groundCheck", Level.Child(go, "GroundCheck", 0f, -0.5f).transform, "barrier", Off("Barrier"),
            "rangeOfView", 3f, "groundCheckRadius", 0.1f, "wallAware", 0.5f, "rangeOfMagic", 6f, "groundLayer", Mask(Level.GroundLayer));
        go.AddComponent<DemonHealth>().Set("totalHealth", 30f, "healthEnRage", 20f, "soul", Level.Child(go, "SoulPoint"),
            "prefab", Level.Blank("Soul"), "firstHistory", History("DemonFirst"), "secondHistory", History("DemonEnrage"),
            "deadHistory", History("DemonDeath"), "hurt", Off("BloodScreen"), "hurtBox", hurtBox, "HUDMenu", panel, "heartUI", hud,
            "_timeStunning", 1f);
        go.AddComponent<DemonAttack>().Set("attackDamage", 10f, "knockBack", 2f, "hitbox", hitBox, "_takeEnergy", 20f, "_criticalHit", 2f);
        go.AddComponent<CreateMagic>().Set("thunder", Shot("Thunder", Vector2.zero), "fireBall", Shot("FireBall", Vector2.zero),
            "throwFlame", Shot("ThrowFlame", Vector2.zero), "shooter", go);
        return go;
    }
}
