/*
 * Drives the player through its controls and systems: movement, jumps, boots powers, attacks,
 * guard, energy and mana, spells, healing, souls, damage and death, keys and chests, pickups and
 * bonfires. Most tests build the PlayerWorld stage with Build, which resets the host. They press
 * keys through Tap, Hold and InputSystem.Move, advance time with Host.Step or Host.Run, and read
 * health, energy, mana, velocity and animator state. Powers are granted by sending the player
 * messages such as BootsMaster or MagicMasterBlue, or by pickups and the ActualSkill icons.
 */
using UnityEngine;
using UnityEngine.InputSystem;
using Xunit;
using static PlayerWorld;
using static Kit;

/// <summary>
/// xUnit disposes each test's instance, so a test fails if anything reached Host.Errors during it.
/// </summary>
public class PlayerTests : System.IDisposable
{
    public void Dispose() => Assert.Empty(Host.Errors);

    static Vector2 Velocity(GameObject p) => p.GetComponent<Rigidbody2D>().velocity;

    [Fact]
    public void P1_StickMovesAndFlipsDownCrouchesUpLooksUp()
    {
        var p = Build();
        var anim = p.GetComponent<Animator>();
        // Walking left runs at -1.5 units/s and flips localScale.x negative. After 0.3 s that
        // covers about 0.45 units, so the < -0.3 check leaves slack.
        InputSystem.Move(Stick, Vector2.left);
        Host.Run(0.3f);
        Assert.Equal(-1.5f, Velocity(p).x, 3);
        Assert.True(p.transform.position.x < -0.3f && p.transform.localScale.x < 0);
        // Down crouches and stops horizontal motion. Up then sets LookingUp and clears Crouch.
        InputSystem.Move(Stick, Vector2.down);
        Host.Step(2);
        Assert.True(anim.GetBool("Crouch"));
        Assert.Equal(0f, Velocity(p).x);
        InputSystem.Move(Stick, Vector2.up);
        Host.Step(2);
        Assert.True(anim.GetBool("LookingUp"));
        Assert.False(anim.GetBool("Crouch"));
    }

    [Fact]
    public void P2_JumpFromTheGround()
    {
        var p = Build();
        float peak = 0f;
        Tap(Jump);
        // The peak is tracked over 60 frames. It must pass 1.4, and the player must land back at y
        // = 0.5, its standing height on the ground.
        for (int i = 0; i < 60; i++) { Host.Step(); peak = Mathf.Max(peak, p.transform.position.y); }
        Assert.True(peak > 1.4f, $"peak {peak}");
        Assert.Equal(0.5f, p.transform.position.y, 2);
    }

    // A second press in the air: boots 2 pin the rise at 3, boots 4 push off a wall and turn round.
    [Fact]
    public void P2_DoubleJumpOnlyWithBoots2_WallClimbOnlyWithBoots4()
    {
        // Builds a fresh stage with an extra piece of ground to push off. It jumps, presses jump
        // again 0.3 s later in the air, and returns after one step, so the velocity reflects the
        // second press alone.
        GameObject Airborne(int boots)
        {
            var p = Build(() => Level.Ground(0.7f, 1.5f, 1f, 4f));
            p.SendMessage("BootsMaster", boots);
            Tap(Jump);
            Host.Run(0.3f);
            Tap(Jump);
            Host.Step();
            return p;
        }
        Assert.InRange(Velocity(Airborne(2)).y, 2.7f, 3f);
        // Boots 1 give no second jump, so the player keeps falling short of 1.5 units/s upward.
        Assert.True(Velocity(Airborne(1)).y < 1.5f);

        var climber = Airborne(4);
        // Boots 4 push off: x velocity -3 and y above 3.5. By 0.2 s later the player faces left.
        Assert.Equal(-3f, Velocity(climber).x);
        Assert.True(Velocity(climber).y > 3.5f);
        Host.Run(0.2f);
        Assert.True(climber.transform.localScale.x < 0);
        var walker = Airborne(2);
        Host.Run(0.2f);
        // Boots 2 add no sideways push, and the player still faces right.
        Assert.Equal(0f, Velocity(walker).x);
        Assert.True(walker.transform.localScale.x > 0);
    }

    [Fact]
    public void P3_TeleportDashWithBoots3_ShadowWithBoots5()
    {
        var p = Build();
        var body = p.GetComponent<Rigidbody2D>();
        p.SendMessage("BootsMaster", 3);
        Tap(Magic2);
        Host.Step(2);
        // Boots 3 with Magic2 teleport-dash at (2.7, 0) with gravity 0. By 0.8 s later gravity is
        // back at 1.2, the dash has stopped and the player is past x = 1.7.
        Assert.Equal(new Vector2(2.7f, 0f), body.velocity);
        Assert.Equal(0f, body.gravityScale);
        Host.Run(0.8f);
        Assert.Equal(1.2f, body.gravityScale);
        Assert.Equal(0f, body.velocity.x);
        Assert.True(p.transform.position.x > 1.7f);

        p = Build();
        var sprite = p.GetComponent<SpriteRenderer>();
        p.SendMessage("BootsMaster", 5);
        Tap(Magic2);
        Host.Step(2);
        // Boots 5 with Magic2 tint the sprite black at 40% alpha. In that form Attack does not
        // enter the Attack state, and Magic2 again restores white.
        Assert.Equal(new Color(0f, 0f, 0f, 0.4f), sprite.color);
        Host.Run(1.1f);
        Tap(Attack);
        Host.Step(2);
        Assert.False(p.InState("Attack"));
        Tap(Magic2);
        Host.Step(2);
        Assert.Equal(Color.white, sprite.color);
    }

    [Fact]
    public void P4_AttackHitsAnEnemy_SecondPressStrong_SwordRaisesDamage()
    {
        GameObject dummy = null;
        var p = Build(() => dummy = Dummy(0.6f));
        // A range of 0 should rule out critical hits, so each hit is the plain 10. The next test
        // uses 100 to force them.
        p.GetComponent<PlayerAttack>().criticalAttackRange = 0;
        Tap(Attack);
        Host.Run(0.55f);
        // The first attack takes 10 (100 to 90). A second press shortly after is the strong attack
        // and takes 20 more (to 70).
        Assert.Equal(90f, dummy.Hp());
        Tap(Attack);
        Host.Step(2);
        Assert.True(p.InState("AttackStrong"));
        Host.Run(0.6f);
        Assert.Equal(70f, dummy.Hp());

        // The Collectible appears at the player's feet. Waiting 1.1 s gets past its hidden first
        // second before the jump.
        Host.Scene(() => Pickup<Collectible>(0f));
        Host.Run(1.1f);
        Tap(Jump);
        Host.Run(1.2f);
        Assert.Equal(2, p.GetComponent<PlayerAttack>().multiplier);
        Tap(Attack);
        Host.Run(0.55f);
        // multiplier 2 doubles the plain hit: 10 × 2 = 20, taking 70 to 50.
        Assert.Equal(50f, dummy.Hp());
    }

    [Fact]
    public void P4_CriticalHitDoubles_CrateBreaksUnderTheSword()
    {
        GameObject dummy = null, crate = null;
        var p = Build(() => { dummy = Dummy(0.6f); crate = Crate(0.6f, 2); });
        p.GetComponent<PlayerAttack>().criticalAttackRange = 100;
        Host.Run(0.5f);
        // The untouched crate keeps both of its hits.
        Assert.Equal(2, crate.GetComponent<BoxHealth>().healthBox);
        Tap(Attack);
        Host.Run(0.7f);
        // The forced critical doubles 10 to 20 (100 to 80). The same swing breaks the crate.
        Assert.Equal(80f, dummy.Hp());
        Assert.True(crate == null);
    }

    [Fact]
    public void P5_TackleDashesHurtsAndCostsEnergyAndMana()
    {
        GameObject dummy = null;
        var p = Build(() => dummy = Dummy(0.7f));
        p.GetComponent<PlayerAttack>().criticalAttackRange = 0;
        Tap(Dash);
        Host.Step();
        // The tackle dashes at 4.3 units/s. It costs 20 energy and 10 mana, and its hit takes 10
        // from the dummy.
        Assert.Equal(4.3f, Velocity(p).x, 3);
        Host.Run(0.6f);
        Assert.True(p.transform.position.x > 0.3f);
        Assert.Equal(90f, dummy.Hp());
        Assert.Equal(80f, p.Energy());
        Assert.Equal(90f, p.Mana());
    }

    [Fact]
    public void P6_GuardBlocksForTheParryTime_BlockedHitDrainsEnergy()
    {
        var p = Build(() => Arrow(1.2f));
        var shield = p.GetComponent<Player>().shield;
        Tap(Shield);
        Host.Step(2);
        // The arrow starts 1.2 units away at 3 units/s, so it arrives while the guard is up. The
        // guard destroys the arrow, and the block spends its _takeEnergy 15 (100 to 85) instead of
        // its 20 damage.
        Assert.True(shield.activeSelf && p.InState("OnGuard"));
        Host.Run(0.3f);
        Assert.Null(Object.FindObjectOfType<ArrowEnemie>());
        Assert.Equal(100f, p.Health());
        Assert.Equal(85f, p.Energy());
        Host.Run(0.3f);
        // The shield is down again 0.6 s after it was raised.
        Assert.False(shield.activeSelf);
    }

    [Fact]
    public void P7_EnergySpentOnAnAttackRecoversOverTime()
    {
        var p = Build();
        Tap(Attack);
        Host.Run(0.5f);
        // An attack costs 10 energy. It recovers over the next 1.5 s, passing 91.
        Assert.Equal(90f, p.Energy());
        Host.Run(1.5f);
        Assert.True(p.Energy() > 91f, $"energy {p.Energy()}");
    }

    [Fact]
    public void P7_ManaClamps_ZeroManaBlocksTackle_ZeroEnergyTiresTheAttack()
    {
        var p = Build();
        p.SendMessage("AddMana", 50f);
        // Mana starts full, so adding 50 stays at the 100 cap. Taking 250 stops at 0 rather than
        // going negative.
        Assert.Equal(100f, p.Mana());
        p.SendMessage("TakeMana", 250f);
        Host.Step(2);
        Assert.Equal(0f, p.Mana());
        Tap(Dash);
        Host.Step(3);
        // With no mana the tackle does not start and costs no energy.
        Assert.False(p.InState("Tackle"));
        Assert.Equal(100f, p.Energy());

        p.SendMessage("EnergyQuite");
        p.SendMessage("TakeEnergy", 100f);
        Host.Step(2);
        Tap(Attack);
        Host.Step(3);
        // With energy emptied the attack is refused, and 1.5 s later it works again.
        Assert.False(p.InState("Attack"));
        Host.Run(1.5f);
        Tap(Attack);
        Host.Step(3);
        Assert.True(p.InState("Attack"));
    }

    [Fact]
    public void P8_SpellsSpawnCostManaAndFlameAndIceHurt()
    {
        GameObject dummy = null;
        var p = Build(() => dummy = Dummy(1.5f));
        // Picks the spell with the given message, adds 100 mana, which fills up to the cap, then
        // taps the button. Each reading after a cast is therefore 100 minus that spell's cost:
        // tornado 20, ice 40, flame 40, explosion 50.
        void Cast(string button, string pick, int which)
        {
            p.SendMessage(pick, which);
            p.SendMessage("AddMana", 100f);
            Tap(button);
            Host.Step(2);
        }
        Cast(Magic1, "MagicMasterBlue", 1);
        Assert.NotNull(Object.FindObjectOfType<TornadoScript>());
        Assert.Equal(80f, p.Mana());
        Host.Run(1.1f);
        Cast(Magic1, "MagicMasterBlue", 2);
        Assert.NotNull(Object.FindObjectOfType<IceFlame>());
        Assert.Equal(60f, p.Mana());
        Host.Run(1.1f);
        // The dummy at x = 1.5 stands at 85 after the tornado and ice, and at 65 after the flame.
        Assert.Equal(85f, dummy.Hp());
        Cast(Magic2, "MagicMasterRed", 1);
        Assert.NotNull(Object.FindObjectOfType<Flame>());
        Assert.Equal(60f, p.Mana());
        Host.Run(1.1f);
        Assert.Equal(65f, dummy.Hp());
        Cast(Magic2, "MagicMasterRed", 2);
        Assert.NotNull(Object.FindObjectOfType<Explosion>());
        Assert.Equal(50f, p.Mana());
    }

    [Fact]
    public void P8_CureHealsOnlyWithTheNecklace()
    {
        var p = Build();
        p.GetComponent<PlayerHealth>().AddDamage(60f, false);
        Host.Run(1.2f);
        Tap(Heal);
        Host.Step(2);
        // 60 damage leaves 40. The cure does nothing without the necklace.
        Assert.Equal(40f, p.Health());
        p.SendMessage("MagicMasterNecklace", 1);
        Tap(Heal);
        Host.Step(2);
        // With the necklace, the cure restores 50 (40 to 90) and spends all the mana.
        Assert.Equal(90f, p.Health());
        Assert.Equal(0f, p.Mana());
    }

    [Fact]
    public void P9_SoulPickupAddsSouls_HoldingRecoveringManaTurnsThemIntoMana()
    {
        var p = Build(() => Soul(0f, 50));
        var souls = p.GetComponent<CatchSouls>();
        Host.Run(1.2f);
        // The soul is taken after its hidden first second.
        Assert.Equal(50, souls._soulCatch);
        p.SendMessage("TakeMana", 80f);
        Hold(Souls, 0.7f);
        // Mana is 20 after taking 80. Holding R for 0.7 s turns the 50 souls into 50 mana (70) and
        // leaves 0 souls.
        Assert.Equal(70f, p.Mana());
        Assert.Equal(0, souls._soulCatch);
    }

    [Fact]
    public void P9_DeathDropsTheSoulsAndThePileGivesThemBack()
    {
        var p = Build();
        var souls = p.GetComponent<CatchSouls>();
        souls.AddSouls(40);
        Host.Step();
        p.GetComponent<PlayerHealth>().AddDamage(100f, false);
        Host.Run(6.5f);
        var pile = Object.FindObjectOfType<SoulsPlayer>();
        Assert.NotNull(pile);
        // Death leaves a SoulsPlayer pile where the player fell, at x = 0, and empties the count.
        Assert.Equal(0, souls._soulCatch);
        // The checkpoint is set before reactivating and calling Death, so the respawn lands at x =
        // 2. Walking left for 1.6 s crosses back over the pile at x = 0 and returns all 40 souls.
        Object.FindObjectOfType<GameMaster>().lastCheckpointPos = new Vector2(2f, 0.5f);
        p.SetActive(true);
        p.GetComponent<PlayerPosition>().Death();
        Host.Step();
        InputSystem.Move(Stick, Vector2.left);
        Host.Run(1.6f);
        Assert.Equal(40, souls._soulCatch);
    }

    [Fact]
    public void P10_AHitLowersHealthByTheLeafAndKnocksBack()
    {
        var p = Build(() => Arrow(1.2f));
        // Protection 2 halves the arrow's 20 damage to 10, so 100 becomes 90. The knock-back
        // pushes the player left past -0.15.
        p.GetComponent<PlayerHealth>().SpiritsProtection(2f, 1);
        Host.Run(0.6f);
        Assert.Equal(90f, p.Health());
        Assert.True(p.transform.position.x < -0.15f, $"x {p.transform.position.x}");
    }

    // A hit keeps the player invincible for about a second; a guard only while it lasts.
    [Fact]
    public void P10_AHitGivesASecondOfInvincibility_AGuardOnlyWhileItLasts()
    {
        var p = Build();
        var health = p.GetComponent<PlayerHealth>();
        health.AddDamage(20f, false);
        Host.Run(0.5f);
        // This second hit, 0.5 s after the first, is ignored, so health stays at 80.
        health.AddDamage(20f, false);
        Assert.Equal(80f, p.Health());
        Host.Run(0.7f);
        Tap(Shield);
        Host.Run(0.1f);
        // 1.3 s after the first hit, the raised guard still stops this one.
        health.AddDamage(20f, false);
        Assert.Equal(80f, p.Health());
        Host.Run(0.8f);
        // By now both the invincibility and the guard are over, so the full 20 lands (80 to 60).
        health.AddDamage(20f, false);
        Assert.Equal(60f, p.Health());
    }

    [Fact]
    public void P10_DeathOpensTheDeathMenuAndRespawnsAtTheCheckpoint()
    {
        var p = Build();
        p.GetComponent<PlayerHealth>().AddDamage(100f, false);
        Host.Step(2);
        Assert.True(p.InState("Death"));
        Host.Run(6.5f);
        Assert.True(Object.FindObjectOfType<MenuScript>().deathMenu.activeSelf);
        Assert.False(p.activeSelf);
        // Respawning needs the checkpoint set, the player reactivated and PlayerPosition.Death
        // called, in that order. The player then stands at x = 3 with full health.
        Object.FindObjectOfType<GameMaster>().lastCheckpointPos = new Vector2(3f, 0.5f);
        p.SetActive(true);
        p.GetComponent<PlayerPosition>().Death();
        Host.Step();
        Assert.Equal(3f, p.transform.position.x, 3);
        Assert.Equal(100f, p.Health());
    }

    [Fact]
    public void P10_IntoTheHoleKillsAtOnce()
    {
        var p = Build(() =>
        {
            // A Diseabler trigger 1.5 units right. Walking into it puts the player in Death within
            // a second, though its health is full.
            var hole = new GameObject("Hole");
            hole.transform.position = new Vector3(1.5f, 0.5f, 0);
            hole.AddComponent<BoxCollider2D>().isTrigger = true;
            hole.AddComponent<Diseabler>();
        });
        InputSystem.Move(Stick, Vector2.right);
        Host.Run(1f);
        Assert.True(p.InState("Death"));
        Host.Run(6.5f);
        Assert.False(p.activeSelf);
    }

    [Fact]
    public void P11_KeysAddUpAndUpAtAChestOpensItWithAKey()
    {
        OpenChest chest = null;
        KeyGold gold = null;
        var p = Build(() =>
        {
            // Both keys appear at the player's feet and are counted straight away.
            Pickup<KeySilver>(0f, "_selector", 1);
            gold = Pickup<KeyGold>(0f, "_selector", 1);
            chest = Chest(2f);
        });
        var items = p.GetComponent<Items>();
        // The icon is read up front: gold itself is gone by the end.
        var goldIcon = gold.menuKey;
        Assert.Equal(1, items._keySilver);
        Assert.Equal(1, items._keyGold);
        InputSystem.Move(Stick, Vector2.right);
        Host.Run(1f);
        Assert.True(goldIcon != null && goldIcon.activeSelf);
        InputSystem.Move(Stick, Vector2.up);
        Host.Step(5);
        // Up at the silver chest spends the silver key, marks the chest _opened and spawns its
        // item.
        Assert.Equal(0, items._keySilver);
        Assert.True(chest.Get<bool>("_opened"));
        Assert.NotNull(GameObject.Find("ChestItem(Clone)"));
        Host.Run(1f);
        // The gold pickup is destroyed within a second.
        Assert.True(gold == null);
    }

    [Fact]
    public void P11_WithoutAKeyTheChestStaysShut()
    {
        OpenChest chest = null;
        // The chest sits on the player's spawn point, and there are no keys.
        Build(() => chest = Chest(0f));
        InputSystem.Move(Stick, Vector2.up);
        Host.Step(5);
        Assert.False(chest.Get<bool>("_opened"));
        Assert.Null(GameObject.Find("ChestItem(Clone)"));
    }

    [Fact]
    public void P12_PickupsGrantTheirPowers_SkillButtonsSwitchThem()
    {
        MonoBehaviour[] picks = null;
        ActualSkill skills = null;
        var p = Build(() =>
        {
            // All five pickups sit at x = 1.5. The 1.1 s wait gets past their hidden first second,
            // then walking right takes them all.
            picks = new MonoBehaviour[] { Pickup<BootsCollect>(1.5f, "_selection", 2), Pickup<RingBlue>(1.5f, "_selectionMagic", 1),
                Pickup<RingRed>(1.5f, "_selectMagic", 1), Pickup<Necklace>(1.5f, "_selector", 1),
                Pickup<LeafProtector>(1.5f, "_defense", 2f, "_selector", 1) };
            skills = Skills();
        });
        var player = p.GetComponent<Player>();
        var selection = p.GetComponent<ItemsSelection>();
        Host.Run(1.1f);
        InputSystem.Move(Stick, Vector2.right);
        Host.Run(1f);
        Assert.All(picks, c => Assert.True(c.Get<GameObject>("menuPower").activeSelf));
        Assert.Equal(2, player.Get<int>("_bootsState"));
        Assert.True(player.Get<bool>("_magicTornado") && player.Get<bool>("_magicFire") && player.Get<bool>("_magicCure"));
        Assert.Equal(2f, p.GetComponent<PlayerHealth>().protection);
        // Each pickup shows its menu icon, grants its power and unlocks its selection button. The
        // leaf sets protection to its _defense of 2.
        Assert.True(selection.jumpButton.activeSelf && selection.whirlwindButton.activeSelf && selection.fireballBuuton.activeSelf);

        // The skill icons switch powers directly. Boots 3 enable teleport, red magic 2 enables the
        // explosion and clears teleport, and blue magic 2 swaps the tornado for ice.
        skills.BootsIcon(3);
        Assert.Equal(3, player.Get<int>("_bootsState"));
        Assert.True(player.Get<bool>("_canTeleport") && selection.teleportIcon.activeSelf);
        skills.RedMagicIcon(2);
        Assert.True(player.Get<bool>("_magicExplosion"));
        Assert.False(player.Get<bool>("_canTeleport"));
        skills.BlueMagic(2);
        Assert.True(player.Get<bool>("_magicIce") && !player.Get<bool>("_magicTornado"));
    }

    // Pickups stay hidden for their first second: walking through them then takes nothing, coming back takes them.
    [Fact]
    public void P12_HiddenPickupsAreTakenOnlyOnceTheyShow()
    {
        var p = Build(() =>
        {
            Pickup<Collectible>(0.8f);
            Pickup<Necklace>(0.8f, "_selector", 1);
            Pickup<LeafProtector>(0.8f, "_defense", 2f, "_selector", 1);
        });
        var attack = p.GetComponent<PlayerAttack>();
        var health = p.GetComponent<PlayerHealth>();
        InputSystem.Move(Stick, Vector2.right);
        Host.Run(1f);
        // Walking through during the pickups' first second takes nothing: multiplier 1, no cure,
        // protection 1.
        Assert.Equal(1, attack.multiplier);
        Assert.False(p.GetComponent<Player>().Get<bool>("_magicCure"));
        Assert.Equal(1f, health.protection);
        InputSystem.Move(Stick, Vector2.left);
        Host.Run(0.5f);
        // Walking back once they show takes all three.
        Assert.Equal(2, attack.multiplier);
        Assert.True(p.GetComponent<Player>().Get<bool>("_magicCure"));
        Assert.Equal(2f, health.protection);
    }

    // The buttons unlocked on a level come back when it reloads; its minimap only on that level.
    [Fact]
    public void P12_UnlockedButtonsAndTheMinimapComeBackWhenTheLevelReloads()
    {
        Host.Reset();
        ItemsSelection._jumpSave = false; // static: another test may have unlocked it
        GameObject p = null;
        string level = "Level1";
        // The callback reads level each time the scene is built, so changing the variable before a
        // reload gives the new scene a different level. p is also reassigned on every load.
        Host.RegisterScene("Level", () => { p = Kit.Stage(5f, 20f, 0f); p.GetComponent<Player>().level = level; });
        Host.LoadScene("Level");
        Host.Scene(() => { Pickup<BootsCollect>(1.5f, "_selection", 2); Screens.MinimapItem(1.5f, 0.5f); });
        Host.Run(1.1f);
        InputSystem.Move(Stick, Vector2.right);
        Host.Run(1f);
        Host.LoadScene("Level");
        Host.Step(2);
        var selection = p.GetComponent<ItemsSelection>();
        // After reloading the same level, the jump button and both minimap controls come back.
        Assert.True(selection.jumpButton.activeSelf && selection.minimapButton.activeSelf && selection.minimapIcon.activeSelf);
        level = "Level2";
        Host.LoadScene("Level");
        Host.Step(2);
        selection = p.GetComponent<ItemsSelection>();
        // On Level2 the jump button is back but not the minimap button.
        Assert.True(selection.jumpButton.activeSelf && !selection.minimapButton.activeSelf);
        // levelMinimap is cleared so its value does not reach other tests.
        ItemsSelection.levelMinimap = null;
    }

    [Fact]
    public void P13_EnergyAndManaPickupsRefillTheBars()
    {
        var p = Build(() =>
        {
            Pickup<CollectibleEnergy>(1f, "healthRecovery", 30);
            Pickup<CollectibleMana>(1f, "healthRecovery", 30);
        });
        p.SendMessage("TakeEnergy", 50f);
        p.SendMessage("TakeMana", 50f);
        InputSystem.Move(Stick, Vector2.right);
        Host.Run(0.8f);
        // Energy 50 plus 30 from the pickup is 80. The range allows for recovery over time, while
        // mana stays exactly 50 plus 30.
        Assert.InRange(p.Energy(), 80f, 85f);
        Assert.Equal(80f, p.Mana());
    }

    [Fact]
    public void P15_UpAtABonfireRestoresAndSetsTheRespawnPoint()
    {
        // The bonfire is at x = 2. The wait covers the 1.2 s after the damage before walking
        // there.
        var p = Build(() => Level.Checkpoint(2f, 0.5f));
        p.GetComponent<PlayerHealth>().AddDamage(50f, false);
        p.SendMessage("TakeMana", 50f);
        Host.Run(1.2f);
        InputSystem.Move(Stick, Vector2.right);
        Host.Run(1.2f);
        // Energy is drained after arriving, so up at the bonfire must refill all three bars.
        p.SendMessage("TakeEnergy", 50f);
        InputSystem.Move(Stick, Vector2.up);
        Host.Step(3);
        Assert.Equal(100f, p.Health());
        Assert.Equal(100f, p.Mana());
        Assert.Equal(100f, p.Energy());
        // The respawn point is stored 0.4 left of the bonfire's x = 2, the same offset as -6.4 for
        // the checkpoint at -6 in LevelTests.
        Assert.Equal(new Vector2(1.6f, 0.5f), Object.FindObjectOfType<GameMaster>().lastCheckpointPos);
    }

    [Fact]
    public void P15_UpAwayFromABonfireDoesNothing_UpAtTheFirstBonfireRestores()
    {
        var p = Build(() => FirstBonfire(2f));
        p.GetComponent<PlayerHealth>().AddDamage(50f, false);
        Host.Run(1.2f);
        InputSystem.Move(Stick, Vector2.up);
        Host.Step(3);
        Assert.Equal(50f, p.Health());
        // Up at x = 0, away from the bonfire, restores nothing and leaves the respawn point at
        // zero.
        Assert.Equal(Vector2.zero, Object.FindObjectOfType<GameMaster>().lastCheckpointPos);
        InputSystem.Move(Stick, Vector2.right);
        Host.Run(1.2f);
        InputSystem.Move(Stick, Vector2.up);
        Host.Step(3);
        Assert.Equal(100f, p.Health());
        // The first bonfire restores health and stores its respawn point 0.5 left of its x = 2.
        Assert.Equal(new Vector2(1.5f, 0.5f), Object.FindObjectOfType<GameMaster>().lastCheckpointPos);
    }
}
