/*
 * Tests that build small physics scenes, run them frame by frame through Host and check enemy
 * behaviour, damage and knockback, a dying bear and the player's attack flag. Every test first
 * calls Host.Reset, then builds its scene with World, which lays down the shared stage before
 * handing over to an optional callback for the test's own objects. Time is advanced with Host.Run
 * in seconds or Host.Step in frames, and each test ends by checking that Host.Errors stayed empty.
 */
using UnityEngine;
using Xunit;

public class FixTests
{
    // Ground from x = -15 to 15 (top at y = 0) and the player standing at x; build adds the rest.
    static Player World(float x, System.Action build = null)
    {
        Player player = null;
        Host.Scene(() =>
        {
            Level.Layers();
            Level.Ground(0f, -0.5f, 30f);
            // The player is only assigned once Host.Scene runs this callback, and callers use the
            // returned value straight away.
            player = Level.Player(x, 0.5f).GetComponent<Player>();
            Level.GameMaster();
            Level.MainCamera();
            Level.Assets();
            // The test's own objects come last, after layers, ground and player exist, so they can
            // rely on Level.EnemyLayer and the player being in the scene.
            build?.Invoke();
        });
        return player;
    }

    [Fact]
    public void SkeletonWalksInItsWalkTriggerAndAttacksInItsAttackTrigger()
    {
        Host.Reset();
        GameObject skeleton = null;
        // rangeOfView 0: the skeleton never starts a walk by itself, only its triggers do.
        var player = World(0f, () => skeleton = Level.Skeleton(2f, 0.5f));
        skeleton.GetComponent<SkeletonMove>().rangeOfView = 0f;
        Host.Run(0.4f);
        Assert.True(skeleton.InState("Walk"));
        // The skeleton started at x = 2, so being under 1.9 means it has moved at least 0.1 to the
        // left, towards the player at 0.
        Assert.True(skeleton.transform.position.x < 1.9f);

        // At x = -10 the player is far outside the walk trigger, and 0.2 s gives the animator time
        // to fall back to Start.
        player.transform.position = new Vector3(-10f, 0.5f, 0f);
        Host.Run(0.2f);
        Assert.True(skeleton.InState("Start"));
        float x = skeleton.transform.position.x;
        Host.Run(0.3f);
        // Equal to three decimals means the skeleton did not creep over the 0.3 s it spent in
        // Start.
        Assert.Equal(x, skeleton.transform.position.x, 3);

        // Half a unit left of the skeleton puts the player inside its attack trigger, and two
        // frames are enough for the Attack state and bool.
        player.transform.position = new Vector3(x - 0.5f, 0.5f, 0f);
        Host.Step(2);
        Assert.True(skeleton.InState("Attack"));
        Assert.True(skeleton.GetComponent<Animator>().GetBool("Attack"));
        Assert.Empty(Host.Errors);
    }

    // Each hitter as its prefab holds it, to the player's left: melee hit boxes overlap the player,
    // the turret bullet and the fireball fly right into them.
    static void Hitter(string kind)
    {
        if (kind == "Skeleton" || kind == "BigKnight")
        {
            var box = new GameObject("HitBox") { layer = Level.EnemyLayer };
            // The box spans x from -0.7 to -0.1 and y from 0.2 to 0.8, which overlaps a player
            // standing at x = 0 from the start.
            box.transform.position = new Vector3(-0.4f, 0.5f, 0f);
            box.AddComponent<BoxCollider2D>().Set("size", new Vector2(0.6f, 0.6f), "isTrigger", true);
            if (kind == "Skeleton") box.AddComponent<SkeletonAttack>().Set("attackDamage", 10f, "knockBack", 2f, "hitbox", box, "_takeEnergy", 20f);
            else box.AddComponent<BigKnightAttack>().Set("attackDamage", 20f, "knockBack", 2f, "hitbox", box, "_takeEnergy", 30f);
            return;
        }
        var shot = Host.Prefab(kind);
        shot.AddComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Kinematic;
        shot.AddComponent<CircleCollider2D>().Set("isTrigger", true, "radius", 0.1f);
        shot.AddComponent<SpriteRenderer>();
        if (kind == "Bullet") shot.AddComponent<Bullet_g>().Set("speed", 3f, "livingTime", 2f, "damage", 10f, "direction", Vector2.right);
        else
        {
            shot.AddComponent<AudioSource>();
            shot.AddComponent<Animator>();
            shot.AddComponent<FireBall>().Set("speed", 3f, "livingTime", 3f, "damage", 10f, "destroyTime", 1f, "knockBack", 2f,
                "power", 0, "direction", Vector2.right);
        }
        // Starting at x = -1.5 and moving right at speed 3, a shot reaches the player at x = 0
        // after about 0.5 s, well inside the 0.8 s the test runs.
        Object.Instantiate(shot, new Vector3(-1.5f, 0.5f, 0f), Quaternion.identity);
    }

    [Fact]
    public void HitsFromSkeletonKnightBulletAndFireBallHurtThePlayer()
    {
        foreach (var (kind, knocksBack) in new[] { ("Skeleton", true), ("BigKnight", true), ("Bullet", false), ("FireBall", true) })
        {
            Host.Reset();
            var player = World(0f, () => Hitter(kind));
            Host.Run(0.8f);
            Assert.True(player.GetComponent<PlayerHealth>().Get<float>("_health") < 100f, kind);
            // Relational operators bind tighter than ==, so this checks that the player ended up
            // beyond x = 0.1 exactly when the hitter is expected to knock him back, and stayed
            // within it for the bullet.
            Assert.True(knocksBack == player.transform.position.x > 0.1f, kind);
            Assert.Empty(Host.Errors);
        }
    }

    [Fact]
    public void DyingBearStopsMoving()
    {
        Host.Reset();
        GameObject bear = null;
        // The player stands at x = -12, far from the bear, which starts at x = 0.
        World(-12f, () =>
        {
            bear = new GameObject("Bear") { layer = Level.EnemyLayer };
            bear.transform.position = new Vector3(0f, 0.5f, 0f);
            bear.AddComponent<Rigidbody2D>().freezeRotation = true;
            bear.AddComponent<BoxCollider2D>().Set("size", new Vector2(0.8f, 1f));
            bear.AddComponent<SpriteRenderer>();
            bear.AddComponent<AudioSource>();
            // No controller: no Death-tagged state, so only Stoping can stop it.
            bear.AddComponent<Animator>();
            // The ground check sits half a unit below the bear's centre at y = 0.5. That is the
            // bottom of its 1-unit box and the top of the ground at y = 0.
            bear.AddComponent<BearMove>().Set("speed", 1f, "wallAware", 0.6f, "groundCheckRadius", 0.1f,
                "groundLayer", (LayerMask)(1 << Level.GroundLayer), "groundCheck", Level.Child(bear, "GroundCheck", 0f, -0.5f).transform);
            bear.AddComponent<BearHealth>().Set("totalHealth", 50f, "soul", Level.Child(bear, "SoulPoint"), "prefab", Level.Blank("Soul"),
                "hurt", Level.Blank("BearHurt"), "hurtBox", Level.Child(bear, "HurtBox"));
        });
        var body = bear.GetComponent<Rigidbody2D>();
        Host.Run(0.3f);
        // A positive x velocity after 0.3 s shows the bear is walking right before it is hurt.
        Assert.True(body.velocity.x > 0f);

        // 50 damage equals totalHealth, so this single hit is exactly lethal.
        bear.SendMessage("AddDamage", 50f);
        Host.Step();
        float x = bear.transform.position.x;
        Host.Run(1f);
        Assert.Equal(0f, body.velocity.x);
        // The position is recorded one frame after the hit and must not change over the next
        // second, to four decimals.
        Assert.Equal(x, bear.transform.position.x, 4);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void IsAttackingIsClearedWhenTheAttackStateEnds()
    {
        Host.Reset();
        var player = World(0f);
        var animator = player.GetComponent<Animator>();
        // Twice the speed: the clip ends at 0.25 s, before the Player's own 0.517 s reset.
        animator.speed = 2f;
        Host.Run(0.2f);
        Kit.Tap("<Keyboard>/j");
        Assert.True(player.gameObject.InState("Attack") && animator.GetBool("isAttacking"));
        // 0.3 s after the tap is past the 0.25 s clip but still short of the 0.517 s reset, so
        // only the end of the Attack state can have cleared the flag.
        Host.Run(0.3f);
        Assert.False(player.gameObject.InState("Attack"));
        Assert.False(animator.GetBool("isAttacking"));
        Assert.Empty(Host.Errors);
    }
}
