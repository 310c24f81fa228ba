/*
 * Runs a second set of enemy fights through the Fight helpers. Fight.Arena builds the level and
 * returns the enemy that its callback creates. HurtsThePlayer waits for Fight.Health to drop, and
 * tests then call Fight.Guards, Fight.Strikes with a reader for the enemy's health, and
 * Fight.Dies. Component fields are read by name through Field and Flag, so a renamed field breaks
 * these tests only when they run. Each test resets Host first, and most finish with NoErrors,
 * whose failure message lists every error the run collected.
 */
using UnityEngine;
using UnityEngine.InputSystem;
using Xunit;

public class EnemyTests2
{
    /// <summary>
    /// Reads the named float field from the enemy's component of type T; Flag below does the same
    /// for a bool.
    /// </summary>
    static float Field<T>(GameObject go, string name) where T : Component => go.GetComponent<T>().Get<float>(name);
    static bool Flag<T>(GameObject go, string name) where T : Component => go.GetComponent<T>().Get<bool>(name);

    /// <summary>
    /// Joining the errors with newlines makes a failure show all of them, not just the count.
    /// </summary>
    static void NoErrors() => Assert.True(Host.Errors.Count == 0, string.Join("\n", Host.Errors));

    static void HurtsThePlayer(float seconds = 5f)
    {
        // Health is sampled at the call, so any drop after that point passes, whatever the health
        // was before.
        float health = Fight.Health;
        Assert.True(Kit.Until(() => Fight.Health < health, seconds), "its attack did not hurt the player\n" + string.Join("\n", Host.Errors));
    }

    [Fact]
    public void DevilClawsChasesHitsIsStunnedByTheGuardAndDies()
    {
        Host.Reset();
        var devil = Fight.Arena(() => Enemies2.Devil(3f));
        // Within a second of building, the devil must be clawing.
        Assert.True(Kit.Until(() => Flag<DevilMove>(devil, "_isClawing"), 1f));
        // Patrol left it facing left (scale 1); the chase keeps it facing the player on its left.
        Assert.True(Kit.Until(() => devil.transform.position.x < 2.5f, 2f));
        // Read once it has passed x 2.5, so the scale is the one kept during the chase.
        Assert.Equal(1f, devil.transform.localScale.x);
        HurtsThePlayer();
        // It had to get below 1.5 to land the hit.
        Assert.True(devil.transform.position.x < 1.5f);
        Fight.Guards(devil);
        // The guard puts the devil in its hurt state rather than a separate stun flag.
        Assert.True(Flag<DevilMove>(devil, "_isHurt"));
        // Strikes is given a reader for _health so it can watch the value fall.
        Fight.Strikes(devil, () => Field<DevilHealth>(devil, "_health"));
        Fight.Dies(devil, "Soul", "SoulRelease");
        NoErrors();
    }

    [Fact]
    public void DevilRunsOneAttackSequenceAtATimeAtAPlayerHidingInReach()
    {
        Host.Reset();
        // A wall behind the player keeps it in reach after the first blow; it hides in shadow then.
        var devil = Fight.Arena(() => { Level.Ground(-0.45f, 0.5f, 0.5f, 1f); return Enemies2.Devil(3f); });
        // SendMessage calls a method named BootsMaster, with the argument 5, on each component of
        // the player that defines one.
        Fight.Player.SendMessage("BootsMaster", 5);
        HurtsThePlayer();
        // Magic2 is tapped 0.45 after the first blow lands.
        Host.Run(0.45f);
        Kit.Tap(PlayerWorld.Magic2);
        Assert.True(Fight.Player.GetComponent<Player>().GetInShadow());
        // The strong blow comes only inside a sequence, between its two light blows.
        Assert.False(Kit.Until(() => Flag<DevilMove>(devil, "_isAttackingStrong") && !Flag<DevilMove>(devil, "_isAttacking"), 3f));
        NoErrors();
    }

    [Fact]
    public void DevilChasesAtItsSpeedAtALowFrameRate()
    {
        Host.Reset();
        Host.FrameTime = 0.04f;
        var devil = Fight.Arena(() => Enemies2.Devil(3f));
        // Both conditions must hold before measuring, so the starting walk from x 3 is not
        // counted.
        Assert.True(Kit.Until(() => devil.InState("Walk") && devil.transform.position.x < 2.5f, 1f));
        Assert.Equal(1f, Kit.WalkedLeft(devil, 1f), 1);
    }

    [Fact]
    public void DragonTurnsToThePlayerBitesIsStunnedByTheGuardAndDies()
    {
        Host.Reset();
        var dragon = Fight.Arena(() => Enemies2.Dragon(1f, 0.8f));
        // One step is enough for the dragon to turn; scale -1 is the facing asserted for this
        // layout.
        Host.Step();
        Assert.Equal(-1f, dragon.transform.localScale.x);
        HurtsThePlayer();
        Fight.Guards(dragon);
        // The guard sets the dragon's _isStun flag.
        Assert.True(Flag<DragonMove>(dragon, "_isStun"));
        Fight.Strikes(dragon, () => Field<DragonHealth>(dragon, "_health"));
        Fight.Dies(dragon, "Soul", "SoulRelease");
        NoErrors();
    }

    [Fact]
    public void FireImpPatrolsStopsToAttackWhatItSeesAndDies()
    {
        Host.Reset();
        var imp = Fight.Arena(() => Enemies2.FireImp(3f));
        Host.Run(0.5f);
        // Within half a second the imp patrols in from x 3 to below 2.8.
        Assert.True(imp.transform.position.x < 2.8f);
        HurtsThePlayer();
        Fight.Guards(imp);
        Fight.Strikes(imp, () => Field<FireImpHealth>(imp, "_health"));
        Fight.Dies(imp, "Soul", "SoulRelease");
        NoErrors();
    }

    [Fact]
    public void HoundRunsAtThePlayerBitesIsStunnedByTheGuardAndDies()
    {
        Host.Reset();
        var hound = Fight.Arena(() => Enemies2.Hound(3.5f));
        HurtsThePlayer();
        // It had to run in from 3.5 to below 1.5 to bite.
        Assert.True(hound.transform.position.x < 1.5f);
        Fight.Guards(hound);
        Assert.True(Flag<HoundMove>(hound, "_isStun"));
        Fight.Strikes(hound, () => Field<HoundHealth>(hound, "_health"));
        Fight.Dies(hound, "Soul", "SoulRelease");
        NoErrors();
    }

    [Fact]
    public void HoundWaitsOutItsCooldownBeforeBitingAPlayerInReachAgain()
    {
        Host.Reset();
        // A wall behind the player keeps it in reach, and in sight again once its hurt collider is back.
        var hound = Fight.Arena(() => { Level.Ground(-0.45f, 0.5f, 0.5f, 1f); return Enemies2.Hound(3.5f); });
        var animator = hound.GetComponent<Animator>();
        // The first bite is taken as the moment the Attack bool is first set.
        Assert.True(Kit.Until(() => animator.GetBool("Attack"), 3f));
        float bite = Time.time;
        // The bool must clear and set again, so the second wait times the next bite, not the first
        // one held longer.
        Assert.True(Kit.Until(() => !animator.GetBool("Attack"), 1f));
        Assert.True(Kit.Until(() => animator.GetBool("Attack"), 2f));
        // The next bite waits for _attackTime and the cooldown, and each bite keeps the hound stopped.
        Assert.True(Time.time - bite > 1.45f, "bit again after " + (Time.time - bite));
        // Expected false: for 2 seconds the Attack bool must never be set while _isStop is clear.
        Assert.False(Kit.Until(() => animator.GetBool("Attack") && !Flag<HoundMove>(hound, "_isStop"), 2f));
    }

    [Fact]
    public void HumanArcherShootsArrowsAtASeenPlayerAndDies()
    {
        Host.Reset();
        var archer = Fight.Arena(() => Enemies2.HumanArcher(3f));
        // The first arrow in the scene marks the archer's first shot.
        Assert.True(Kit.Until(() => Object.FindObjectOfType<ArrowEnemie>() != null, 2f), "no arrow");
        // Scale -1 is the facing the archer keeps while it shoots.
        Assert.Equal(-1f, archer.transform.localScale.x);
        HurtsThePlayer();
        // To one decimal the archer stays at its start x 3, so it shoots from where it stands.
        Assert.Equal(3f, archer.transform.position.x, 1);
        // The archer gets a 4-second allowance for the guard instead of the default.
        Fight.Guards(archer, 4f);
        Fight.Strikes(archer, () => Field<HumanArcherHealth>(archer, "_health"));
        Fight.Dies(archer, "Soul", "SoulRelease");
        NoErrors();
    }

    [Fact]
    public void ShadowPatrolsIntoThePlayerAndItsDeathHealsThePlayer()
    {
        Host.Reset();
        // The shadow starts at x -1.5 and must move right, past -1, to land its hit.
        var shadow = Fight.Arena(() => Enemies2.Shadow(-1.5f));
        HurtsThePlayer();
        Assert.True(shadow.transform.position.x > -1f);
        Fight.Guards(shadow);
        Fight.Strikes(shadow, () => Field<ShadowHealth>(shadow, "_health"));
        // A Recovery-tagged state on the player's Animator is taken as the player being cured.
        Assert.True(Kit.Until(() => Fight.Player.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsTag("Recovery"), 1f), "not cured");
        Fight.Dies(shadow, "Soul");
        NoErrors();
    }

    [Fact]
    public void ShieldKnightChasesHitsAndIsStunnedByTheGuard()
    {
        Host.Reset();
        var knight = Fight.Arena(() => Enemies2.ShieldKnight(3f));
        HurtsThePlayer();
        Assert.True(knight.transform.position.x < 1.5f);
        Fight.Guards(knight);
        Assert.True(Flag<ShieldKnightMove>(knight, "_isHurt"));
        NoErrors();
    }

    [Fact]
    public void ShieldKnightTurnedAtAWallFacesThePlayerItThenSees()
    {
        Host.Reset();
        // The block at x 8.2 stands to the right of the knight at 7, where its patrol meets it.
        var knight = Fight.Arena(() => { Level.Ground(8.2f, 0.5f, 0.4f, 1f); return Enemies2.ShieldKnight(7f); });
        // It patrols right, turns at the wall to face left (scale 1) and walks back until it sees the player.
        Assert.True(Kit.Until(() => Flag<ShieldKnightMove>(knight, "_playerDetect"), 7f));
        // 0.2 after detection the knight must still face left, toward the player.
        Host.Run(0.2f);
        Assert.Equal(1f, knight.transform.localScale.x);
    }

    [Fact]
    public void VampireThrowsFireShuttlesWhenNearAndItsDeathDropsTheBarrier()
    {
        Host.Reset();
        GameObject barrier = null;
        // The Vampire builder also hands back the barrier object through the out parameter.
        var vampire = Fight.Arena(() => Enemies2.Vampire(3f, out barrier));
        HurtsThePlayer();
        // Scale -1 is the facing the vampire has while its fire hurts the player.
        Assert.Equal(-1f, vampire.transform.localScale.x);
        Fight.Guards(vampire, 4f);
        // The player is brought within 1.2 of the vampire so the close-range behaviour starts.
        Fight.Approach(vampire, 1.2f);
        // Moving more than 0.3 away from its start x 3 counts as a shuttle.
        Assert.True(Kit.Until(() => Mathf.Abs(vampire.transform.position.x - 3f) > 0.3f, 2f), "did not shuttle");
        Fight.Strikes(vampire, () => Field<VampireHealth>(vampire, "_health"));
        Fight.Dies(vampire, "Soul");
        // The vampire's death must leave the barrier inactive.
        Assert.False(barrier.activeSelf);
        NoErrors();
    }

    [Fact]
    public void VampireSeesAWallBetweenItAndThePlayer()
    {
        Host.Reset();
        GameObject barrier = null;
        // The block at x 2.55 stands between the vampire at 3 and the player.
        var vampire = Fight.Arena(() => { Level.Ground(2.55f, 0.5f, 0.3f, 1f); return Enemies2.Vampire(3f, out barrier); });
        Host.Step();
        // _isWall is a public field here, so it is read directly, without the Field or Flag
        // helpers.
        Assert.True(vampire.GetComponent<VampireMove>()._isWall);
    }

    [Fact]
    public void PooledRockFallsOnThePlayerAndAtZeroHealthGoesBackToThePoolReset()
    {
        Host.Reset();
        // The pool component is handed the player found by its tag; its game object becomes the
        // test's subject.
        var pool = Fight.Arena(() => Enemies2.FallingPool(GameObject.FindWithTag("Player")).gameObject);
        HurtsThePlayer(3f);
        // The pool's first child is taken as the rock it drops.
        var rock = pool.transform.GetChild(0).gameObject;
        // After hitting the player the rock is deactivated rather than destroyed.
        Assert.True(Kit.Until(() => !rock.activeSelf, 1f));
        // The test waits for Time.time to pass 3.3 before moving the player under the next drop.
        Assert.True(Kit.Until(() => Time.time > 3.3f, 3f));
        // Fight.Right is held down until the rock has fallen below 0.4, then released.
        InputSystem.Press(Fight.Right);
        Assert.True(Kit.Until(() => rock.activeSelf, 1f), "the pool did not drop it again");
        Assert.True(Kit.Until(() => rock.transform.position.y < 0.4f, 1f));
        InputSystem.Release(Fight.Right);
        // Here the third argument, the rock going inactive, marks the end of the strikes.
        Fight.Strikes(rock, () => Field<EnemyHealth>(rock, "health"), () => !rock.activeSelf);
        // Back in the pool the rock's health is reset to 20.
        Assert.Equal(20f, Field<EnemyHealth>(rock, "health"));
        // The pool must activate the same rock again within 3 seconds.
        Assert.True(Kit.Until(() => rock.activeSelf, 3f), "the pool did not reuse it");
        NoErrors();
    }

    [Fact]
    public void CrateBreaksUnderTwoStrikesIntoItsChest()
    {
        Host.Reset();
        // The crate stands at x 0.8, in reach of the player's swing.
        var crate = Fight.Arena(() => Enemies2.Crate(0.8f));
        Kit.Tap(Fight.Attack);
        Host.Run(1f);
        // PlayerAttack, PlayerAttackStrong and Tackle each take one off for every swing.
        Assert.Equal(3, crate.GetComponent<BoxHealth>().healthBox);
        // The second tap breaks it.
        Kit.Tap(Fight.Attack);
        Assert.True(Kit.Until(() => crate.GetComponent<AudioSource>().isPlaying, 1f));
        // The breaking sound plays with the Animator enabled.
        Assert.True(crate.GetComponent<Animator>().enabled);
        var chest = Object.FindObjectOfType<OpenChest>();
        // Exact Vector3 equality: the chest appears at the crate's x and at height 0.3.
        Assert.Equal(new Vector3(0.8f, 0.3f, 0), chest.transform.position);
        // Unity's null check turns true once the crate has been destroyed, so the crate must be
        // gone within a second.
        Assert.True(Kit.Until(() => crate == null, 1f));
        NoErrors();
    }

    [Fact]
    public void CreateMagicProjectilesFlyAndHit()
    {
        Host.Reset();
        var caster = Fight.Arena(() => Enemies2.Caster(3f));
        // SendMessage runs MagicCreate at once, so the fire ball can be looked up on the next
        // line.
        caster.SendMessage("MagicCreate", 2);
        var ball = Object.FindObjectOfType<FireEnemy>();
        Assert.True(Kit.Until(() => ball.transform.position.x < 2f, 1f), "the fire ball did not fly left");
        HurtsThePlayer(2f);
        Assert.True(Kit.Until(() => ball == null, 1f));
        // A second request with 2 right after the hit is asserted to create no new fire ball.
        caster.SendMessage("MagicCreate", 2);
        Assert.Null(Object.FindObjectOfType<FireEnemy>());

        // A second of time passes before each new request.
        Host.Run(1f);
        caster.SendMessage("MagicCreate", 12);
        var stone = Object.FindObjectOfType<Bullet>();
        // Argument 12 creates a stone at height 2, above the player.
        Assert.Equal(2f, stone.transform.position.y, 1);
        HurtsThePlayer(2f);
        // The stone hurts the player and is destroyed by the hit.
        Assert.True(stone == null);

        Host.Run(1f);
        caster.SendMessage("MagicCreate", 9);
        var lava = Object.FindObjectOfType<LavaRising>();
        // Argument 9 places the lava under the player's current x, at height -4.
        Assert.Equal(new Vector2(Fight.Player.transform.position.x, -4f), (Vector2)lava.transform.position);
        HurtsThePlayer(4f);
        // After the lava hurts the player, the first gamepad is vibrating.
        Assert.True(Hinput.gamepad[0].isVibrating);
        NoErrors();
    }
}
