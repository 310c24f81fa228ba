/*
 * Tests each boss by building its arena through Host, advancing simulated time and reading the
 * results. Scene resets the Host and runs Arena and then the boss builder inside one Host.Scene
 * call. Tests then drive time with Host.Run, Host.Step and Until, and press keys through the input
 * system. They check clone counts, the dialogue name, HUD bar widths, health and energy values,
 * and that Host.Errors stays empty.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.InputSystem;
using Xunit;
using static Kit;

public class BossTests
{
    /// <summary>
    /// Counts only objects named name + "(Clone)", so the builders' template objects are left out.
    /// </summary>
    static int Count(string name) => Object.FindObjectsOfType<Transform>().Count(t => t.name == name + "(Clone)");
    /// <summary>
    /// The name shown by the DialogueManager. Histories use their trigger's name as the Dialogue
    /// name, so this tells which history played.
    /// </summary>
    static string Said() => Object.FindObjectOfType<DialogueManager>().nameText.text;
    static bool NextLevel() => Object.FindObjectOfType<PauseGame>().nextLevel.activeSelf;
    /// <summary>
    /// The position is cut down to x and y and compared exactly with the listed points.
    /// </summary>
    static bool At(GameObject boss, Vector2[] points) => points.Contains((Vector2)boss.transform.position);

    /// <summary>The player steps up to the boss's left and swings once (Attack binding).</summary>
    static void Swing(GameObject player, GameObject boss)
    {
        // One unit left of the boss. The j key is the Attack binding, and 1.2 seconds of run lets
        // the swing land and finish.
        player.transform.position = boss.transform.position + new Vector3(-1f, 0f);
        Tap("<Keyboard>/j");
        Host.Run(1.2f);
    }

    /// <summary>
    /// C# does not allow an out parameter inside a lambda, so the player is caught in the local p
    /// and copied out after Host.Scene returns.
    /// </summary>
    static GameObject Scene(System.Func<GameObject> boss, out GameObject player, float playerX = -3f)
    {
        // Resets the Host first so that nothing from an earlier test carries over.
        Host.Reset();
        GameObject p = null;
        var b = Host.Scene(() => { p = Bosses.Arena(playerX); return boss(); });
        player = p;
        return b;
    }

    [Fact]
    public void DragonBossPatrolsIntoTheWallsThenFliesDroppingFireAndAcid()
    {
        // The dry boss is built inactive and handed to the dragon as the one its death should
        // bring.
        var boss = Scene(() => { Bosses.FallingRocks(); return Bosses.DragonBoss(0f, Bosses.DryBoss(0f, false)); }, out _);
        Assert.True(Until(() => Count("Rock") == 8, 5f));
        // After the rock fall, the dragon must be out past x = ±5, close to a wall.
        Assert.True(Mathf.Abs(boss.transform.position.x) > 5f);
        Assert.True(Until(() => Count("FireDrop") > 0, 40f));
        // Fire drops appear only once the dragon is airborne above y = 2.5.
        Assert.True(boss.transform.position.y > 2.5f);
        Assert.True(Until(() => Count("AcidDrop") > 0, 5f));
        // The dragon later lands again, back near ground height.
        Assert.True(Until(() => boss.transform.position.y < 0.6f, 40f));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void DragonBossTakesThePlayersHitsAndItsDeathBringsTheDryBoss()
    {
        var boss = Scene(() => { Bosses.FallingRocks(); return Bosses.DragonBoss(0f, Bosses.DryBoss(0f, false)); }, out var player);
        var health = boss.GetComponent<DragonBossHealth>();
        Assert.True(Until(() => Count("Rock") == 8, 5f));
        Assert.True(health.HUDMenu.activeSelf);
        Swing(player, boss);
        // With a total health of 20, one swing leaves a bar width of 81, and a second swing kills
        // the dragon.
        Assert.Equal(81f, health.heartUI.sizeDelta.x);
        Swing(player, boss);
        Assert.True(Until(() => Object.FindObjectOfType<DryBoss>() != null, 12f));
        Assert.False(health.HUDMenu.activeSelf);
        Host.Run(0.5f);
        // Unity's == treats a destroyed object as null, which is how this confirms the dragon was
        // removed.
        Assert.True(boss == null);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void DryBossTacklesIntoTheWallsThenAttacksAndCastsItsPowers()
    {
        var boss = Scene(() => { Bosses.FallingRocks(); return Bosses.DryBoss(0f); }, out var player);
        var health = player.GetComponent<PlayerHealth>();
        Assert.True(Until(() => Count("Rock") == 8, 6f));
        Assert.True(Until(() => health.Get<float>("_health") < 100f, 30f));
        Assert.True(Until(() => Count("Spikes") > 0, 15f));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void DryBossTacklingLeftAfterACycleEndedAtTheRightWallHitsTheWallOnce()
    {
        // The player starts at x = 3 on the right, so the first cycle ends at the right wall.
        var boss = Scene(() => { Bosses.FallingRocks(); return Bosses.DryBoss(0f); }, out var player, 3f);
        Host.Step();
        Assert.True(Until(() => player.Health() < 100f, 30f));
        // Moving the player to the left side draws the next tackle leftward.
        player.transform.position = new Vector3(-3f, 0.5f);
        // The baseline count of HitGround copies is taken before the tackle.
        int hits = Count("HitGround");
        Assert.True(Until(() => Count("HitGround") > hits, 30f));
        Assert.True(boss.transform.position.x < 0f);
        // The leftward tackle adds exactly one HitGround, and the rock count stays at 8.
        Assert.Equal(hits + 1, Count("HitGround"));
        Assert.Equal(8, Count("Rock"));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void DryBossTakesThePlayersHitsAndItsDeathOpensTheNextLevel()
    {
        var boss = Scene(() => { Bosses.FallingRocks(); return Bosses.DryBoss(0f); }, out var player);
        var health = boss.GetComponent<DryBossHealth>();
        Swing(player, boss);
        Assert.Equal(81f, health.heartUI.sizeDelta.x);
        Swing(player, boss);
        // The next-level panel is not shown at the moment of death; it appears within 3 seconds.
        Assert.False(NextLevel());
        Assert.True(Until(NextLevel, 3f));
        // The boss object is gone 2.1 seconds later.
        Host.Run(2.1f);
        Assert.True(boss == null);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void DryBossStunnedOnTheGuardFlashesCyan()
    {
        var boss = Scene(() => { Bosses.FallingRocks(); return Bosses.DryBoss(0f); }, out var player, 1.2f);
        var energy = player.GetComponent<EnergyBar>();
        Tap("<Keyboard>/a");
        // The l key is held down, the guard per the test's name, while the boss's Attack is called
        // directly.
        InputSystem.Press("<Keyboard>/l");
        Host.Step();
        boss.SendMessage("Attack");
        Host.Step();
        // The guarded hit turns the boss cyan, sets Stun and drains energy from the player.
        Assert.Equal(Color.cyan, boss.GetComponent<SpriteRenderer>().color);
        Assert.True(boss.GetComponent<Animator>().GetBool("Stun"));
        Assert.True(energy.Get<float>("energy") < 100f);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void MBossTeleportsCastsFireEnragesIntoLightningAndItsDeathEndsInNextLevel()
    {
        var boss = Scene(() => Bosses.MBoss(2f), out var player);
        var health = boss.GetComponent<MBossHealth>();
        Host.Step();
        // The first history plays on the first step.
        Assert.Equal("MBossFirst", Said());
        Assert.True(Until(() => Count("FireBoss") > 0, 6f));
        // By the time it has cast fire, the boss stands on one of the MBossPoints.
        Assert.True(At(boss, Bosses.MBossPoints));
        Swing(player, boss);
        // Health 30 down to the enrage threshold: the bar is 108 and the enrage dialogue plays.
        Assert.Equal(108f, health.heartUI.sizeDelta.x);
        Assert.Equal("MBossEnrage", Said());
        Assert.True(Until(() => boss.GetComponent<MBossMove>()._enrage, 1f));
        Assert.True(Until(() => Count("ThunderBoss") > 0, 10f));
        Swing(player, boss);
        Swing(player, boss);
        Assert.True(Until(NextLevel, 3f));
        Assert.Equal("MBossDeath", Said());
        Assert.True(boss == null);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void ForestBossSpawnsItsWavesTeleportsThenReachesItsFinishAndDies()
    {
        var boss = Scene(() => Bosses.ForestBoss(2f), out var player);
        var move = boss.GetComponent<ForestBossMove>();
        Host.Step();
        Assert.Equal("ForestFirst", Said());
        Assert.True(move.barrier.activeSelf);
        Assert.True(Until(() => Count("Lightning") == 1, 5f));
        // Once the lightning wave has spawned, the counts are 3 snakes, 2 spiders and 1 shadow.
        Assert.Equal(new[] { 3, 2, 1 }, new[] { Count("Snake"), Count("Spider"), Count("Shadow") });
        Assert.True(Until(() => At(boss, Bosses.ForestPoints), 5f));
        Swing(player, boss);
        Assert.Equal(108f, boss.GetComponent<ForestBossHealth>().heartUI.sizeDelta.x);
        Assert.Equal("ForestFinish", Said());
        Assert.False(move.barrier.activeSelf);
        Assert.True(move.spawnFire.activeSelf);
        Swing(player, boss);
        Swing(player, boss);
        Assert.Equal("ForestDeath", Said());
        Assert.True(Until(() => boss == null, 2f));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void ForestBossHurtWhileWaitingToTeleportWaitsAFullTurnAfterTheHurtTeleport()
    {
        // healthFinish is set to 0, so a swing hurts the boss without starting its finish phase.
        var boss = Scene(() => { var b = Bosses.ForestBoss(2f); b.GetComponent<ForestBossHealth>().healthFinish = 0f; return b; }, out var player);
        var move = boss.GetComponent<ForestBossMove>();
        var sprite = boss.GetComponent<SpriteRenderer>();
        Assert.True(Until(() => Count("Lightning") == 1, 5f));
        // The sprite turning off and then on again marks a teleport out and back.
        Assert.True(Until(() => !sprite.enabled, 5f));
        Assert.True(Until(() => sprite.enabled, 1f));
        Swing(player, boss);
        Host.Run(1f);
        // One teleport a second after the hurt; the second teleport then comes a full turn later,
        // within 1.5 seconds.
        Assert.Equal(1, move.Get<int>("_countTeleport"));
        Assert.True(Until(() => move.Get<int>("_countTeleport") == 2, 1.5f));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void ForestBossFinishedBeforeItsFirstWaveSpawnsNoEnemies()
    {
        var boss = Scene(() => Bosses.ForestBoss(2f), out var player);
        Host.Step();
        Swing(player, boss);
        Assert.Equal("ForestFinish", Said());
        // A finish reached before the first wave leaves no snakes in the scene.
        Assert.Equal(0, Count("Snake"));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void ForestBossHitOnTheGuardDrainsEnergy()
    {
        var boss = Scene(() => Bosses.ForestBoss(2f), out var player);
        var energy = player.GetComponent<EnergyBar>();
        var health = player.GetComponent<PlayerHealth>();
        Host.Step();
        InputSystem.Press("<Keyboard>/l");
        Host.Step();
        // 0.95 units left of the boss, so the player is within reach of the boss's attack.
        player.transform.position = boss.transform.position + new Vector3(-0.95f, 0f);
        Host.Step(2);
        // The guard costs at least 20 energy, the boss's _takeEnergy, and no health.
        Assert.True(energy.Get<float>("energy") <= 80f);
        Assert.Equal(100f, health.Get<float>("_health"));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void DemonCastsByDistanceChasesEnragesAndItsDeathEndsInNextLevel()
    {
        var boss = Scene(() => Bosses.Demon(2f), out var player);
        var health = boss.GetComponent<DemonHealth>();
        // With the player 5 units away, inside rangeOfMagic 6, only ThrowFlame is cast.
        Assert.True(Until(() => Count("ThrowFlame") > 0, 1f));
        Assert.Equal(0, Count("Thunder"));
        // At 2.5 units away, thunder starts and the demon moves toward the player.
        player.transform.position = new Vector3(-0.5f, 0.5f);
        Assert.True(Until(() => Count("Thunder") > 0, 3f));
        Assert.True(Until(() => boss.transform.position.x < 1f, 3f));
        Swing(player, boss);
        // The first swing triggers the enrage dialogue and leaves a bar width of 108.
        Assert.Equal("DemonEnrage", Said());
        Assert.Equal(108f, health.heartUI.sizeDelta.x);
        Assert.True(Until(() => Count("FireBall") > 0, 3f));
        Swing(player, boss);
        Swing(player, boss);
        Assert.True(Until(NextLevel, 3f));
        Assert.Equal("DemonDeath", Said());
        Assert.Empty(Host.Errors);
    }
}
