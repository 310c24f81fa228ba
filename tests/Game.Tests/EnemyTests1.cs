/*
 * Drives enemies through whole fights in a simulated scene. Each test calls Host.Reset, then
 * builds a level with Arena or Host.Scene. The callback passed in places the enemy and stores it
 * in a local, so that local is only set once the scene has been built. The test then advances time
 * with RunUntil, Host.Run, Host.Step, Tap and Hold, and asserts on positions, animator state,
 * component fields and the player's health or energy. Most tests end by asserting that Host.Errors
 * stayed empty for the whole run.
 */
using UnityEngine;
using UnityEngine.InputSystem;
using Xunit;
using static Enemies1;
using static Kit;

public class EnemyTests1
{
    [Fact]
    public void SkeletonChasesHitsIsStunnedByTheGuardAndDies()
    {
        Host.Reset();
        GameObject skeleton = null;
        // Arena returns the player; the skeleton local is assigned inside the callback, and it is
        // only read after Arena returns.
        var player = Arena(1f, () => skeleton = Level.Skeleton(3.5f, 0.5f));
        // Every test here treats player health below 100 as proof that an enemy hit landed. The
        // skeleton starts at x 3.5, so the next line also proves it closed in past 2.5 to land
        // that hit.
        Assert.True(RunUntil(() => player.Health() < 100, 4f));
        Assert.True(skeleton.transform.position.x < 2.5f);
        // Energy is sampled before the guard so the later assertion can show that blocking the
        // stun cost energy.
        float energy = player.Energy();
        // The L key is the guard input in every test here that blocks.
        Tap("<Keyboard>/l");
        // The stun shows as the Animator's Stun bool and must appear within 0.5 of the guard.
        Assert.True(RunUntil(() => skeleton.GetComponent<Animator>().GetBool("Stun"), 0.5f));
        Assert.True(player.Energy() < energy);
        Slay(player, skeleton, skeleton.GetComponent<SkeletonHealth>(), false);
        Dies(skeleton, "Soul");
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void SkeletonWithAWallAtItsBackStillChasesThePlayer()
    {
        Host.Reset();
        GameObject skeleton = null;
        // The block at x 4 stands just behind the skeleton at 3.5, on the side away from the
        // player.
        var player = Arena(1f, () => { Level.Ground(4f, 0.5f, 0.4f, 1f); skeleton = Level.Skeleton(3.5f, 0.5f); });
        Assert.True(RunUntil(() => player.Health() < 100, 4f));
        // The wall behind it must not be reported in _isWall, since the hit above already proved
        // the chase went ahead.
        Assert.False(skeleton.GetComponent<SkeletonMove>()._isWall);
    }

    [Fact]
    public void SkeletonWalksAtItsSpeedAtALowFrameRate()
    {
        Host.Reset();
        // Frames of 0.04 instead of the default test a frame-rate-independent walk: the distance
        // asserted below is the same as at any rate.
        Host.FrameTime = 0.04f;
        GameObject skeleton = null;
        Arena(1f, () => skeleton = Level.Skeleton(3.5f, 0.5f));
        Assert.True(RunUntil(() => skeleton.InState("Walk"), 1f));
        // The one-decimal precision accepts any walked distance that rounds to 1.0, about 0.95 to
        // 1.05.
        Assert.Equal(1f, WalkedLeft(skeleton, 1f), 1);
    }

    [Fact]
    public void AGuardThatStunsTheSkeletonMidSwingTurnsItsHitBoxOff()
    {
        Host.Reset();
        GameObject skeleton = null;
        var player = Arena(1f, () => skeleton = Level.Skeleton(3.5f, 0.5f));
        // Waiting for the Attack state makes the guard below land mid-swing rather than before the
        // swing starts.
        Assert.True(RunUntil(() => InState(skeleton, "Attack"), 4f));
        Tap("<Keyboard>/l");
        Assert.True(RunUntil(() => InState(skeleton, "Hurt"), 0.5f));
        var hitBox = skeleton.transform.Find("HitBox").gameObject;
        // The hit box must already be off as soon as the Hurt state begins.
        Assert.False(hitBox.activeSelf);
        // Health is sampled here so a hit from the stale hit box at any time up to the next swing
        // would show in the final assertion.
        float health = player.Health();
        Assert.True(RunUntil(() => !InState(skeleton, "Hurt"), 1.5f));
        // After Hurt ends the hit box must still be off; only a new swing may turn it back on.
        Assert.False(hitBox.activeSelf);
        Assert.True(RunUntil(() => InState(skeleton, "Attack"), 2f));
        // Exact equality: the player must take no damage between the interrupted swing and the
        // start of the next one.
        Assert.Equal(health, player.Health());
    }

    [Fact]
    public void ArcherWalksUpAndShootsArrowsThenDies()
    {
        Host.Reset();
        GameObject archer = null;
        var player = Arena(1f, () => archer = Archer(5f, 0.5f));
        // The first arrow instance in the scene marks the archer's first shot.
        Assert.True(RunUntil(() => Object.FindObjectOfType<ArrowEnemie>() != null, 5f));
        // The archer starts at x 5, so it must have walked in before shooting.
        Assert.True(archer.transform.position.x < 4f);
        // A negative x direction sends the arrow left, toward the player.
        Assert.True(Object.FindObjectOfType<ArrowEnemie>().direction.x < 0);
        Assert.True(RunUntil(() => player.Health() < 100, 2f));
        Slay(player, archer, archer.GetComponent<ArcherHealth>());
        Dies(archer, "Soul");
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void ArcherTakesUpAPlayerThatAppearsAfterItsFirstFrame()
    {
        // The player is hidden for the archer's first frame: in view range (1) that frame enters
        // Walk, out of it (-1.5) the archer stays in Start.
        foreach (float px in new[] { 1f, -1.5f })
        {
            Host.Reset();
            GameObject player = null;
            // Each pass builds its own scene with the player at px, as the comment above gives,
            // and the archer at x 5.
            Host.Scene(() => { player = Stage(5f, 20f, px); Archer(5f, 0.5f); });
            // Deactivating the player for exactly one Host.Step hides it from the archer's first
            // update only.
            player.SetActive(false);
            Host.Step();
            player.SetActive(true);
            // Nothing is asserted about movement; the pass only requires that the archer runs on
            // for a second without logging errors.
            Host.Run(1f);
            Assert.Empty(Host.Errors);
        }
    }

    [Fact]
    public void BanditFetchesItsWeaponChasesHitsAndDies()
    {
        Host.Reset();
        GameObject bandit = null;
        // The third Bandit argument places the weapon; at 5.5 it lies beyond the bandit, on the
        // side away from the player.
        var player = Arena(1f, () => bandit = Bandit(4f, 0.5f, 5.5f));
        // The weapon is looked up once by name; the bandit picking it up shows as this object
        // going inactive.
        var weapon = GameObject.Find("Weapon");
        Assert.True(RunUntil(() => !weapon.activeSelf, 3f));
        Assert.True(RunUntil(() => player.Health() < 100, 5f));
        Assert.True(bandit.transform.position.x < 2.5f);
        Slay(player, bandit, bandit.GetComponent<BanditHealth>());
        // Bandit, barbarian, bat, bird, dark goblin and turret-free deaths differ here only in the
        // extra SoulRelease name passed to Dies.
        Dies(bandit, "Soul", "SoulRelease");
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void BanditTurnsBackToThePlayerAfterCatchingAWeaponLyingBetweenThem()
    {
        Host.Reset();
        GameObject bandit = null;
        // With the weapon at 2.5 it lies between the bandit at 4 and the player, so fetching it
        // means walking toward the player.
        Arena(1f, () => bandit = Bandit(4f, 0.5f, 2.5f));
        var weapon = GameObject.Find("Weapon");
        Assert.True(RunUntil(() => !weapon.activeSelf, 3f));
        // One extra step lets the turn after the catch take effect before the scale is read.
        Host.Step();
        // The catch turns it about; scale +1 faces left, toward the player.
        Assert.Equal(1f, bandit.transform.localScale.x);
    }

    [Fact]
    public void BarbarianChasesHammersAndDies()
    {
        Host.Reset();
        GameObject barbarian = null;
        var player = Arena(1f, () => barbarian = Barbarian(4f, 0.5f));
        Assert.True(RunUntil(() => player.Health() < 100, 5f));
        Assert.True(barbarian.transform.position.x < 2.5f);
        // Unity names instantiated prefabs with a (Clone) suffix, so this finds the dust spawned
        // by a hammer blow.
        Assert.NotNull(GameObject.Find("HammerDust(Clone)"));
        // One cooldown per swing: a player stepping back during the next swing is not chased
        // until it has passed.
        Assert.True(RunUntil(() => !InState(barbarian, "Attack"), 1f) && RunUntil(() => InState(barbarian, "Attack"), 3f));
        // The barbarian's x is sampled at the start of a fresh swing.
        float x = barbarian.transform.position.x;
        // Holding A for 0.3 moves the player away while that swing plays.
        Hold("<Keyboard>/a", 0.3f);
        // Exact equality: the barbarian must not move at all during the swing, even though the
        // player has stepped back.
        Assert.Equal(x, barbarian.transform.position.x);
        Slay(player, barbarian, barbarian.GetComponent<BarbarianHealth>());
        Dies(barbarian, "Soul", "SoulRelease");
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void BatFliesInBitesAndFallsBeforeDying()
    {
        Host.Reset();
        GameObject bat = null;
        var player = Arena(1f, () => bat = Bat(3f, 1.1f, -1f));
        Assert.True(RunUntil(() => player.Health() < 100, 6f));
        Slay(player, bat, bat.GetComponent<BatHealth>());
        // Right after the killing blow the bat has already dropped below 1.05 but has not reached
        // the Death state.
        Assert.True(bat.transform.position.y < 1.05f && !InState(bat, "Death"));
        Assert.True(RunUntil(() => InState(bat, "Death"), 1f));
        // Death is entered only after a further fall, below 0.7.
        Assert.True(bat.transform.position.y < 0.7f);
        Dies(bat, "Soul", "SoulRelease");
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void BirdFliesIntoThePlayerAndSinksWhenSlain()
    {
        Host.Reset();
        GameObject bird = null;
        var player = Arena(1f, () => bird = Bird(4f, 1f, -1f));
        Assert.True(RunUntil(() => player.Health() < 100, 8f));
        Slay(player, bird, bird.GetComponent<BirdHealth>());
        // Height is sampled at the killing blow; half a second later the bird must be more than
        // 0.3 lower.
        float y = bird.transform.position.y;
        Host.Run(0.5f);
        Assert.True(bird.transform.position.y < y - 0.3f);
        Dies(bird, "Soul", "SoulRelease");
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void BearPatrolsIntoThePlayerAndDies()
    {
        Host.Reset();
        GameObject bear = null;
        var player = Arena(1f, () => bear = Bear(4f, 0.5f, -1f));
        Host.Run(0.2f);
        // After 0.2 the Walk bool is already set, so the bear is patrolling before it can see the
        // player.
        Assert.True(bear.GetComponent<Animator>().GetBool("Walk"));
        Assert.True(RunUntil(() => player.Health() < 100, 5f));
        Assert.True(bear.transform.position.x < 2.5f);
        Slay(player, bear, bear.GetComponent<BearHealth>());
        Dies(bear, "Soul");
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void BigKnightChasesStrikesAndItsDeathStartsTheElevator()
    {
        Host.Reset();
        GameObject knight = null;
        Elevator lift = null;
        // The lift is tagged Elevator before the knight is built, and the knight is handed the
        // lift object; the player starts at 0 and gets an extra 1 argument.
        var player = Arena(0f, () => { lift = LevelKit.Elevator(0f, -0.1f, 2f); lift.tag = "Elevator"; knight = BigKnight(3.5f, 0.5f, lift.gameObject); }, 1f);
        // Pressing S while the knight lives must leave the lift at its start height of -0.1,
        // checked to two decimals.
        Hold("<Keyboard>/s", 0.3f);
        Assert.Equal(-0.1f, lift.transform.position.y, 2);
        Assert.True(RunUntil(() => player.Health() < 100, 5f));
        Assert.True(knight.transform.position.x < 2f);
        Slay(player, knight, knight.GetComponent<BigKnightHealth>(), false);
        Dies(knight, "Soul");
        // The same S press after the death, plus a second of time, must carry the lift below -1.
        Hold("<Keyboard>/s", 0.3f);
        Host.Run(1f);
        Assert.True(lift.transform.position.y < -1f);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void ArcherAndBigKnightChaseAtTheirSpeedAtAnyFrameRateWithAWallAtTheirBacks()
    {
        // Speed 1: half a unit in 0.5 s; the wall check looks toward the player, not behind.
        foreach (var frame in new[] { 0.01f, 0.04f })
            foreach (var build in new System.Func<GameObject>[] { () => Archer(5f, 0.5f), () => BigKnight(5f, 0.5f, Level.Blank("Lift")) })
            {
                // The two loops give four runs, two frame times for each of the two enemies, and
                // each run resets the host first.
                Host.Reset();
                Host.FrameTime = frame;
                GameObject enemy = null;
                // The block at x 5.45 stands just behind an enemy built at x 5.
                Arena(1f, () => { Level.Ground(5.45f, 1f, 0.1f, 2f); enemy = build(); });
                // Walking is only measured once the Walk state is current, so time spent in a
                // starting state is excluded.
                Assert.True(RunUntil(() => enemy.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Walk"), 1f));
                Assert.Equal(0.5f, WalkedLeft(enemy, 0.5f), 1);
            }
    }

    [Fact]
    public void TurretPatrolsThenStopsAndShootsThroughItsWeapon()
    {
        Host.Reset();
        GameObject turret = null;
        var player = Arena(1f, () => turret = Turret(5f, 0.5f, -1f));
        var animator = turret.GetComponent<Animator>();
        Host.Run(0.2f);
        Assert.True(animator.GetBool("Walk"));
        Assert.True(RunUntil(() => Object.FindObjectOfType<Bullet_g>() != null, 5f));
        Assert.False(animator.GetBool("Walk"));
        Assert.True(turret.transform.position.x < 4.5f);
        // The bullet must fly exactly along Vector2.left, toward the player.
        Assert.Equal(Vector2.left, Object.FindObjectOfType<Bullet_g>().direction);
        Assert.True(RunUntil(() => player.Health() < 100, 3f));
        // The turret uses the general EnemyHealth, whose field is named health, and the last
        // argument reads whether the turret is still active; no Dies check follows for it.
        Slay(player, turret, turret.GetComponent<EnemyHealth>(), true, "health", () => turret.activeSelf);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void BlackHoleDropsFireballsThatBurnThePlayer()
    {
        Host.Reset();
        // The black hole sits above the player, at height 3.
        var player = Arena(1f, () => BlackHole(1f, 3f));
        Assert.True(RunUntil(() => Object.FindObjectOfType<FireBall>() != null, 1f));
        var ball = Object.FindObjectOfType<FireBall>();
        Assert.True(RunUntil(() => player.Health() < 100, 2f));
        // The hit plays the impact, which hurts no more, and then the ball is deactivated, not destroyed.
        Assert.True(RunUntil(() => InState(ball.gameObject, "FireBall3"), 0.1f));
        Assert.False(ball.GetComponent<Collider2D>().enabled);
        Assert.True(RunUntil(() => !ball.gameObject.activeSelf, 0.4f));
        // Unity's overloaded null check is false for destroyed objects, so this proves the ball
        // still exists after being deactivated.
        Assert.True(ball != null);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void DarkGoblinFacesThePlayerIsStunnedByTheGuardAndDies()
    {
        Host.Reset();
        GameObject goblin = null;
        var player = Arena(1f, () => goblin = DarkGoblin(3f, 0.5f));
        // Scale 1 faces left; the goblin already faces the player when it is built.
        Assert.Equal(1f, goblin.transform.localScale.x);
        // Holding D walks the player right until within 0.9 of the goblin; RunUntil's result is
        // not asserted, since the release follows either way.
        InputSystem.Press("<Keyboard>/d");
        RunUntil(() => goblin.transform.position.x - player.transform.position.x <= 0.9f, 2f);
        InputSystem.Release("<Keyboard>/d");
        var animator = goblin.GetComponent<Animator>();
        Assert.True(RunUntil(() => animator.GetBool("Attack"), 2f));
        float energy = player.Energy();
        Tap("<Keyboard>/l");
        Assert.True(RunUntil(() => animator.GetBool("Stun"), 1f));
        // As with the skeleton, the stunning guard must cost energy.
        Assert.True(player.Energy() < energy);
        Slay(player, goblin, goblin.GetComponent<DarkGoblinHealth>());
        Dies(goblin, "Soul", "SoulRelease");
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void ShotsBlockedByTheGuardDrainEnergyInsteadOfHealth()
    {
        // Each shot maker is paired with the energy expected after blocking it: 80 for the arrow,
        // 85 for the turret shot and 0 for the fireball.
        foreach (var (shot, energyLeft) in new (System.Func<GameObject>, float)[] { (ArrowShot, 80f), (TurretShot, 85f), (FireballShot, 0f) })
        {
            Host.Reset();
            var player = Arena(1f, () => { });
            // The guard is raised before the shot exists, so the block starts ahead of its
            // arrival.
            Tap("<Keyboard>/l");
            // The shot is placed at x 2 and height 0.5, to the right of the player.
            var live = Object.Instantiate(shot(), new Vector3(2f, 0.5f, 0), Quaternion.identity);
            // The first MonoBehaviour on the new shot has its direction field set to left so it
            // flies into the player.
            live.GetComponent<MonoBehaviour>().Set("direction", Vector2.left);
            Host.Run(0.45f);
            // Exact equality on both values: the block takes only the listed energy and no health.
            Assert.Equal(energyLeft, player.Energy());
            Assert.Equal(100f, player.Health());
            // Unity's null check covers a shot that was destroyed; an inactive one passes through
            // activeSelf.
            Assert.True(RunUntil(() => live == null || !live.activeSelf, 0.3f));
        }
    }
}
