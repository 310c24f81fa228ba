/*
 * Tests the level's traps, moving pieces, switches, portals, doors and spawners against a live
 * player. Each test builds a scene, mostly through World, then advances time with Host.Step or
 * Host.Run and drives the player by setting its position or holding keys. It then checks health,
 * energy, positions, animator flags and whether objects are active. World resets the host before
 * each build, so a loop can call it once per case and each case starts from a fresh scene with the
 * player at full health.
 */
using Action = System.Action;
using Func = System.Func<UnityEngine.GameObject>;
using UnityEngine;
using UnityEngine.InputSystem;
using Xunit;
using static LevelKit;
using static Kit;

/// <summary>
/// xUnit creates a new instance for each test and disposes it afterwards, so the Host.Errors check
/// closes every test in the class.
/// </summary>
public class LevelTests : System.IDisposable
{
    // Every test ends with no error or exception logged.
    public void Dispose() => Assert.Empty(Host.Errors);
    /// <summary>
    /// Hold with these keys sends the player's up and down input. Buttons, pads, elevators, the
    /// mimik guillotine and the floor cross all react to it.
    /// </summary>
    const string Up = "<Keyboard>/w", Down = "<Keyboard>/s";

    /// <summary>
    /// px and py place the player. groundY defaults to -1, giving the 40-wide ground
    /// Level.Ground(0, -1, 40). Passing float.NaN leaves the ground out so the test can supply its
    /// own floor. build runs inside the same scene callback after the standard objects, so it can
    /// find them, for example with FindObjectOfType&lt;Player&gt;.
    /// </summary>
    static Player World(float px, float py, Action build = null, float groundY = -1)
    {
        // Resetting first lets loops call World once per case without the earlier scenes staying
        // around.
        Host.Reset();
        GameObject p = null;
        Host.Scene(() =>
        {
            Level.Layers();
            p = Level.Player(px, py);
            // NaN is the only value that skips the ground. Any other groundY, 0 included, builds
            // it.
            if (!float.IsNaN(groundY)) Level.Ground(0, groundY, 40);
            Level.GameMaster(); Level.Pause(); Level.MainCamera(); Level.Assets();
            build?.Invoke();
        });
        // The player has two steps behind it when World returns, so a trap placed on its spawn
        // point has already had its contact. TrapsHurtThePlayerStandingInThem asserts right after
        // World on that basis.
        Host.Step(2);
        return p.GetComponent<Player>();
    }

    [Fact]
    public void TrapsHurtThePlayerStandingInThem()
    {
        // Each factory places a 1x1 trap at (0, 0), the same point where World spawns the player.
        // The name/value pairs after the size are set on the trap's component.
        foreach (var trap in new Func[] {
            () => Trap<FloorSpikes>(0, 0, 1, 1, "damage", 1),
            () => Trap<LavaFloor>(0, 0, 1, 1, "damage", 1, "_knockBack", 1),
            () => Trap<FungeDetector>(0, 0, 1, 1, "damage", 1, "knockBack", 1),
            () => Trap<SpikesEnemy>(0, 0, 1, 1, "damage", 10, "livingTime", 1) })
        {
            GameObject t = null;
            // A fresh world for each trap, so health starts at totalHealth every time. The trap's
            // name is the failure message.
            var p = World(0, 0, () => t = trap());
            Assert.True(p.gameObject.Health() < p.GetComponent<PlayerHealth>().totalHealth, t.name);
        }
        // After the loop, only the last world is left: the one holding the SpikesEnemy with
        // livingTime 1. Running one second expects that enemy gone.
        Host.Run(1);
        Assert.True(Object.FindObjectOfType<SpikesEnemy>() == null);
    }

    [Fact]
    public void AGuardLosesEnergyInsteadOfHealth()
    {
        // Same traps, now with damage 10 and _takeEnergy 20. Here the trap is added only after the
        // player is guarding.
        foreach (var trap in new Func[] {
            () => Trap<LavaFloor>(0, 0, 1, 1, "damage", 10, "_takeEnergy", 20),
            () => Trap<FungeDetector>(0, 0, 1, 1, "damage", 10, "_takeEnergy", 20),
            () => Trap<SpikesEnemy>(0, 0, 1, 1, "damage", 10, "_takeEnergy", 20, "livingTime", 5) })
        {
            GameObject t = null;
            var p = World(0, 0);
            // <Keyboard>/l is the shield key (PlayerWorld.Shield). The two steps that follow put
            // the player on guard before the trap appears.
            InputSystem.Press("<Keyboard>/l");
            Host.Step(2);
            // Read after the guard is raised, so the later drop measures only the trap's drain.
            float energy = p.gameObject.Energy();
            Host.Scene(() => t = trap());
            Host.Step(3);
            // Health must be exactly totalHealth: a guarded hit costs energy instead.
            Assert.Equal(p.GetComponent<PlayerHealth>().totalHealth, p.gameObject.Health());
            Assert.True(p.gameObject.Energy() < energy, t.name);
        }
    }

    [Fact]
    public void FireTrapCyclesItsFlameAndBurns()
    {
        GameObject lights = null;
        // The player starts 3 units from the trap, out of the flame. lights begins inactive and is
        // the object the trap toggles: on after _timeToOn 0.5 s, off after _timeToOff 1 s.
        var p = World(3, 0, () => Trap<FireTrap>(0, 0, 1, 1, "_damage", 10, "_timeToOn", 0.5f, "_timeToOff", 1, "lights", lights = Off("Lights")));
        // 0.6 s is just past _timeToOn, so the lights are on. One more second passes _timeToOff,
        // so they are off again.
        Host.Run(0.6f);
        Assert.True(lights.activeSelf);
        Host.Run(1);
        Assert.False(lights.activeSelf);
        // The player is moved into the trap only after the cycle is checked. 100 is the player's
        // starting health in these scenes.
        p.SetPlayerPosition(Vector2.zero);
        Host.Step(3);
        Assert.True(p.gameObject.Health() < 100);
    }

    [Fact]
    public void GuillotineFallsOnItsDetectorAndHitsOncePerFall()
    {
        // Runs once with a plain guillotine and once with the mimik variant. The mimik one shows
        // its OpenMenu child and leaves health at 100 until up is held.
        foreach (bool mimik in new[] { false, true })
        {
            Guillotine g = null;
            // The player starts at x = 3, away from the detector, and is moved onto it on the next
            // line.
            var p = World(3, 0, () => g = Guillotine(0, 0, mimik));
            p.SetPlayerPosition(Vector2.zero);
            Host.Step(3);
            if (mimik)
            {
                Assert.True(g.transform.Find("OpenMenu").gameObject.activeSelf);
                Assert.Equal(100, p.gameObject.Health());
                Hold(Up, 0.1f);
            }
            Host.Step(5);
            Assert.True(g.GetComponent<Animator>().GetBool("Impact"));
            // Exactly 80 after the extra frames spent under the blade means one 20-point hit per
            // fall, not one per frame.
            Assert.Equal(80, p.gameObject.Health());
            // Moving off the detector and waiting 1.5 s lets the guillotine clear Impact before
            // the next pass of the loop.
            p.SetPlayerPosition(new Vector2(3, 0));
            Host.Run(1.5f);
            Assert.False(g.GetComponent<Animator>().GetBool("Impact"));
        }
    }

    [Fact]
    public void CeilingSpikeFallsWhenThePlayerPassesBelow()
    {
        GameObject s = null;
        // The player starts at x = -3, not under the spike hanging at (0, 3).
        var p = World(-3, 0, () => s = CeilingSpike(0, 3, 3));
        Host.Run(0.5f);
        // Half a second with nobody below must leave the spike at its height.
        Assert.Equal(3, s.transform.position.y);
        p.SetPlayerPosition(Vector2.zero);
        Host.Run(1);
        // 85 is one 15-point hit from 100.
        Assert.Equal(85, p.gameObject.Health());
        Host.Run(1);
        // Unity's overloaded == reports a destroyed object as null, so this checks that the spike
        // removed itself after landing.
        Assert.True(s == null);
    }

    [Fact]
    public void BoulderRollsIntoThePlayerAndBreaks()
    {
        GameObject b = null;
        // Stopped before the scene is built, so the final isVibrating check can only be true
        // because of this boulder's hit.
        Hinput.gamepad[0].StopVibration();
        // The player starts 4 units left of the boulder at x = 0.
        var p = World(-4, 0, () => b = Boulder(0, 0, -3));
        Host.Run(1.5f);
        // 75 is one 25-point hit from 100.
        Assert.Equal(75, p.gameObject.Health());
        Assert.True(b.GetComponent<Animator>().GetBool("Impact"));
        Host.Run(0.7f);
        // The boulder switches itself off within 0.7 s of its impact.
        Assert.False(b.activeSelf);
        Assert.True(Hinput.gamepad[0].isVibrating);
    }

    [Fact]
    public void LavaDropDripsAtItsPointOnItsInterval()
    {
        GameObject drop = null;
        LavaDrop lava = null;
        World(5, 0, () =>
        {
            // The LavaDrop is built by hand. The drop template stays inactive, and the Point child
            // at y = 3.5 marks where drops appear. loopingTime 1 and invokeTime 0.5 set the
            // rhythm.
            var go = Obj("LavaDrop", 0, 4).With<Animator>();
            drop = Level.Blank("Drop").Body(RigidbodyType2D.Dynamic).Box(0.2f, 0.2f);
            drop.SetActive(false);
            lava = go.With<LavaDrop>("drop", drop, "point", Obj("Point", 0, 3.5f, go), "loopingTime", 1, "invokeTime", 0.5f, "power", 1).GetComponent<LavaDrop>();
        });
        Host.Run(0.6f);
        // The child count grows by one for each drip: 2 after 0.6 s, just past invokeTime, then 3
        // one loopingTime later.
        Assert.Equal(2, lava.transform.childCount);
        Assert.True(lava.GetComponent<Animator>().GetBool("Impact"));
        Host.Run(1);
        Assert.Equal(3, lava.transform.childCount);
        // Child 2 is the newest drop, and it has already fallen below the Point's height of 3.5.
        Assert.True(lava.transform.GetChild(2).position.y < 3.5f);
    }

    [Fact]
    public void WildFireMovesAndBurns()
    {
        GameObject fire = null, wall = null;
        var p = World(0, 0, () =>
        {
            // The fire moves right at speed 2 from x = -4, so after 2 s it should be near x = 0.
            // The > -1 check leaves slack. On the way it passes the Activate box at x = -2, which
            // enables the wall, and then reaches the player at 0.
            fire = Obj("WildFire", -4, 0).Body().Box(1, 3).With<SpriteRenderer>().With<WildFire>("direction", Vector2.right, "speed", 2, "damage", 1, "knockBack", 1);
            Obj("Activate", -2, 0, null, "WildFire").Box(0.5f, 3).With<WildFireActivate>("fireWall", wall = Off("FireWall"));
        });
        Host.Run(2);
        Assert.True(fire.transform.position.x > -1);
        Assert.True(wall.activeSelf);
        Assert.True(p.gameObject.Health() < 100);
    }

    [Fact]
    public void ElevatorCarriesThePlayerDownAndUpOnceASwitchPowersIt()
    {
        Elevator e = null;
        ButtonOn b = null;
        // Instead of the default ground, a short ground near the button at x = -4 is built. The
        // elevator at x = 0 is handed to ButtonOn, so that button powers it.
        var p = World(-4, 0, () => { Level.Ground(-6, -1, 8); e = Elevator(0, 0, 3); b = ButtonOn(-4, 0, 0, e.gameObject); }, float.NaN);
        p.SetPlayerPosition(new Vector2(0, 0.6f));
        // Before the button is pressed, holding down on the elevator must leave it at y = 0.
        Hold(Down, 0.5f);
        Assert.Equal(0, e.transform.position.y, 1);
        p.SetPlayerPosition(new Vector2(-4, 0));
        Hold(Up, 0.2f);
        Assert.True(b.onButton.activeSelf);
        p.SetPlayerPosition(new Vector2(0, 0.6f));
        Hold(Down, 0.2f);
        Host.Run(3.5f);
        // The elevator carries the player down to -3, matching the 3 passed to Elevator, just as
        // -2 matches the 2 in the next test.
        Assert.Equal(-3, e.transform.position.y, 1);
        Assert.True(p.transform.position.y < -2);
        Hold(Up, 0.2f);
        Host.Run(3.5f);
        Assert.Equal(0, e.transform.position.y, 1);
        Assert.True(p.transform.position.y > 0);
    }

    [Fact]
    public void ButtonElevatorCallsTheElevatorDownAndBack()
    {
        Elevator e = null;
        // Here the elevator is called by a ButtonElevator at the player's spawn point, so no
        // switch is needed first.
        var p = World(-4, 0, () => e = Elevator(0, 0, 2, ButtonElevator(-4, 0)));
        Hold(Down, 0.2f);
        Host.Run(2.5f);
        Assert.Equal(-2, e.transform.position.y, 1);
        Hold(Up, 0.2f);
        Host.Run(2.5f);
        Assert.Equal(0, e.transform.position.y, 1);
    }

    [Fact]
    public void ButtonOnPowersThePortalAndDropsTheBridge()
    {
        PortalTeleporter portal = null;
        FallenBridge bridge = null, fast = null;
        var p = World(-4, 0, () =>
        {
            // The portal has a crossfade, a receiver at x = 20 and no cameras. The fast bridge
            // differs from the other bridge only by _speed 7.
            portal = Portal(8, 0, 1, Obj("Receiver", 20, 0).transform, Crossfade(), null, null);
            bridge = Bridge(4, 3, 0);
            fast = Bridge(-8, 3, 0).Set("_speed", 7f);
            ButtonOn(-4, 0, 1, portal.gameObject);
            ButtonOn(-2, 0, 2, bridge.gameObject);
            ButtonOn(0, 0, 2, fast.gameObject);
        });
        // The portal's glow stays off until its ButtonOn, at the player's spawn point, gets an up.
        Assert.False(portal.glowEffect.activeSelf);
        Hold(Up, 0.2f);
        Assert.True(portal.glowEffect.activeSelf);
        p.SetPlayerPosition(new Vector2(-2, 0));
        Hold(Up, 0.2f);
        Host.Run(2);
        // Each bridge starts at y = 3. The default bridge must be down at 0 within 2 s, the fast
        // one within 1 s.
        Assert.Equal(0, bridge.transform.position.y, 1);
        p.SetPlayerPosition(Vector2.zero);
        Hold(Up, 0.2f);
        Host.Run(1);
        Assert.Equal(0, fast.transform.position.y, 1);
        p.SetPlayerPosition(new Vector2(-4, 0));
        // Holding down at the portal's button turns the glow off again.
        Hold(Down, 0.2f);
        Assert.False(portal.glowEffect.activeSelf);
    }

    [Fact]
    public void MovingPlatformShuttlesBetweenItsPointsAndCarriesThePlayer()
    {
        GameObject plat = null;
        // The platform shuttles between P1 (3, 0) and P2 (0, 0) at speed 2 with a 0.5 s wait.
        // Three units take 1.5 s, so it is at x = 3 by 1.6 s. Then 0.5 s of waiting plus 1.5 s of
        // travel brings it back to 0 before 3.8 s. The player starts on top at y = 0.6.
        var p = World(0, 0.6f, () => plat = Platform<MovingPlatform>(0, 0, "point1", Obj("P1", 3, 0).transform, "point2", Obj("P2", 0, 0).transform,
            "_speed", 2, "_waitingTime", 0.5f), float.NaN);
        Host.Run(1.6f);
        Assert.Equal(3, plat.transform.position.x, 1);
        // Precision 0: the player must only round to x = 3 to show it rode along.
        Assert.Equal(3, p.transform.position.x, 0);
        Host.Run(2.2f);
        Assert.Equal(0, plat.transform.position.x, 1);
    }

    [Fact]
    public void CirclePlatformCarriesThePlayerAroundItsPath()
    {
        GameObject plat = null;
        var p = World(0, 0.6f, () => plat = Platform<CirclePlatform>(0, 0, "_rotationRadiusX", 2, "_rotationRadiusY", 2, "_angularSpeed", 2), float.NaN);
        Host.Run(0.7f);
        Assert.True(plat.transform.position.x > 0.9f);
        // The player's x matches the platform's to one decimal, showing the platform carried it.
        Assert.Equal(plat.transform.position.x, p.transform.position.x, 1);
    }

    [Fact]
    public void PortalMovesThePlayerToItsReceiverUnderTheFade()
    {
        LevelLoader fade = null;
        Cinemachine.CinemachineVirtualCamera enter = null, exit = null;
        var p = World(0, 0, () =>
        {
            fade = Crossfade();
            // Both virtual cameras start at priority 10. The exit camera starts inactive.
            enter = VCam("Enter", 10); exit = VCam("Exit", 10);
            exit.gameObject.SetActive(false);
            Portal(0, 0, 0, Obj("Receiver", 20, 0).transform, fade, enter.gameObject, exit.gameObject);
        });
        Hold(Up, 0.1f);
        Host.Run(0.2f);
        var anim = fade.GetComponent<Animator>();
        // 0.2 s after entering, the fade's base layer is in FadeOut.
        Assert.True(anim.GetCurrentAnimatorStateInfo(0).IsName("FadeOut"));
        Host.Run(0.5f);
        // At 0.7 s the exit camera has priority 100 and the entry camera is off, but the player is
        // still at x = 0. The move happens under the fade, later.
        Assert.Equal(100, exit.Priority);
        Assert.False(enter.gameObject.activeSelf);
        Assert.Equal(0, p.transform.position.x);
        Host.Run(0.5f);
        Assert.True(anim.GetCurrentAnimatorStateInfo(0).IsName("FadeIn"));
        // At 1.2 s the fade is back in FadeIn and the player is at the receiver's x = 20.
        Assert.Equal(20, p.transform.position.x, 1);
    }

    [Fact]
    public void CodeDoorOpensOnTheRightFourPadsInOrderAndResetsOnAWrongOne()
    {
        SafePortalSystem door = null;
        // The last four SafeDoor arguments give the code 3, 1, 4, 2. Pads numbered 1 to 4 sit at x
        // = 2, 4, 6 and 8.
        var p = World(0, 0, () => { door = SafeDoor(10, 0, 3, 1, 4, 2); for (int i = 1; i <= 4; i++) Pad(2 * i, 0, i); });
        // Each press stands on the pad, holds up for 0.6 s, steps back to x = 0, off every pad,
        // and runs two frames. That way each pad registers as a separate entry.
        void Enter(params int[] pads)
        {
            foreach (int pad in pads)
            {
                p.SetPlayerPosition(new Vector2(2 * pad, 0));
                Hold(Up, 0.6f);
                p.SetPlayerPosition(new Vector2(0, 0));
                Host.Step(2);
            }
        }
        // 3, 1, 2, 4 is wrong at its third pad, so the door's collider stays enabled.
        Enter(3, 1, 2, 4);
        Host.Run(1);
        Assert.True(door.GetComponent<Collider2D>().enabled);
        // The right order works straight after a wrong attempt, so a wrong pad restarts the
        // sequence. The door opens by disabling its collider and lighting lightLeft.
        Enter(3, 1, 4, 2);
        Host.Step(2);
        Assert.False(door.GetComponent<Collider2D>().enabled);
        Assert.True(door.lightLeft.activeSelf);
    }

    [Fact]
    public void FakeFloorDropsAfterContactAndComesBackAfterTheHoleKillsThePlayer()
    {
        GameObject floor = null;
        // There is no default ground. The player stands at y = 1 on the fake floor at y = 0, with
        // a Diseabler hole 5 units below.
        var p = World(0, 1, () =>
        {
            floor = Obj("FakeFloor", 0, 0).Solid().Box(2, 0.3f, false).Sound().With<SpriteRenderer>()
                .With<FakeFloor>("_amplitud", 1, "_shakingTime", 0.2f, "_timeDeactive", 0.5f, "_selector", 1);
            Obj("Hole", 0, -5).Box(4, 1).With<Diseabler>();
        }, float.NaN);
        Host.Run(0.5f);
        // At 0.5 s the player still rests on the floor, at about y = 0.65.
        Assert.Equal(0.65f, p.transform.position.y, 1);
        Host.Run(0.5f);
        // One second in, the floor has dropped: neither its collider nor its sprite is enabled.
        Assert.False(floor.GetComponent<Collider2D>().enabled || floor.GetComponent<SpriteRenderer>().enabled);
        Host.Run(1.5f);
        Assert.True(p.GetIsDying());
        Host.Run(6);
        // At 8.5 s the player is inactive after dying in the hole, and the floor has both its
        // collider and sprite back.
        Assert.False(p.gameObject.activeSelf);
        Assert.True(floor.GetComponent<Collider2D>().enabled && floor.GetComponent<SpriteRenderer>().enabled);
    }

    [Fact]
    public void FakeWallHidesWhileThePlayerIsInsideAndFloorCrossLetsHimThrough()
    {
        GameObject wall = null;
        Collider2D cross = null;
        var p = World(-3, 0, () =>
        {
            // The fake wall sits on the player's spawn point, so its sprite starts hidden. The
            // floor cross starts with its collider off while the player is below it.
            wall = Obj("FakeWall", -3, 0).Box(1, 2).With<SpriteRenderer>().With<FakeWall>();
            cross = Obj("FloorCross", 3, 1).Solid().Box(2, 0.2f, false).With<FloorCross>("pointUp", Obj("Up", 3, 1.2f).transform,
                "pointDown", Obj("Down", 3, 0.8f).transform).GetComponent<Collider2D>();
        });
        Assert.False(wall.GetComponent<SpriteRenderer>().enabled);
        Assert.False(cross.enabled);
        // Placed above the cross, the player leaves the wall, whose sprite shows again. The cross
        // turns solid and holds the player above y = 1.
        p.SetPlayerPosition(new Vector2(3, 1.6f));
        Host.Run(0.5f);
        Assert.True(wall.GetComponent<SpriteRenderer>().enabled);
        Assert.True(cross.enabled && p.transform.position.y > 1);
        // Holding down drops the player through the cross.
        Hold(Down, 0.5f);
        Assert.True(p.transform.position.y < 1);
    }

    [Fact]
    public void FenceOpensInShadowForm()
    {
        GameObject wall = null, detector = null;
        var p = World(0, 0, () =>
        {
            var fence = Obj("Fence", 2, 0);
            wall = Obj("Wall", 2, 0, fence).Box(0.3f, 3, false);
            detector = Obj("Detector", 2, 0, fence).Box(1, 2).With<FenceDetector>();
            fence.With<FenceShadow>("wall", wall, "detector", detector);
        });
        // Boots 5 give the shadow form on <Keyboard>/i (PlayerWorld.Magic2). Walking right with d
        // is first stopped by the wall at x = 2.
        p.SendMessage("BootsMaster", 5);
        Hold("<Keyboard>/d", 1);
        Assert.True(p.transform.position.x < 2);
        // In shadow form the fence turns its wall off and its detector stays on, so the same walk
        // now passes x = 2.5.
        Hold("<Keyboard>/i", 0.1f);
        Host.Run(1);
        Assert.False(wall.activeSelf);
        Assert.True(detector.activeSelf);
        Hold("<Keyboard>/d", 1);
        Assert.True(p.transform.position.x > 2.5f);
    }

    [Fact]
    public void DoorTriggerClosesItsBarrierAndAnActivatedFireLightsUp()
    {
        GameObject barrier = null, fire = null, dark = null, bright = null;
        ActivateFire trigger = null;
        var p = World(-5, 0, () =>
        {
            // The barrier starts active and the door trigger closes it. The fire trigger owns
            // three objects: the fire, a dark light and a bright light.
            Obj("DoorTrigger", 0, 0).Box(1, 2).With<ActivateDoor>("barrier", barrier = Obj("Barrier", -2, 0).Box(0.3f, 3, false));
            trigger = Obj("FireTrigger", 4, 0).Box(1, 2).With<ActivateFire>("fire", fire = Obj("Fire", 4, 0), "darkLight", dark = Obj("Dark", 4, 0),
                "brightLight", bright = Obj("Bright", 4, 0)).GetComponent<ActivateFire>();
        });
        Assert.False(barrier.activeSelf);
        p.SetPlayerPosition(Vector2.zero);
        Host.Step(3);
        Assert.True(barrier.activeSelf);
        p.SetPlayerPosition(new Vector2(4, 0));
        Host.Step(3);
        // Standing in the fire trigger alone does not light the fire. Activate must be called
        // first.
        Assert.False(fire.activeSelf);
        trigger.Activate();
        Host.Step(3);
        // After Activate, the fire and the bright light are on and the dark light is off.
        Assert.True(fire.activeSelf && bright.activeSelf && !dark.activeSelf);
    }

    [Fact]
    public void SpwanSpawnsOneEnemyAtATimeAndTheBonfireReArmsIt()
    {
        Spwan spwan = null;
        // The Spwan area is a 4x2 box at x = 0 with its spawn point 3 units right. The player
        // starts at x = -6, on a checkpoint tagged CheckPoint.
        var p = World(-6, 0, () =>
        {
            var go = Obj("Spwan", 0, 0).Box(4, 2);
            spwan = go.With<Spwan>("prefab", Enemy(), "spawnPoint", Point(go, 3, 0)).GetComponent<Spwan>();
            Level.Checkpoint(-6, 0).tag = "CheckPoint";
        });
        p.SetPlayerPosition(Vector2.zero);
        Host.Step(3);
        var first = spwan.transform.Find("Enemy(Clone)");
        Assert.Equal(3, first.position.x);
        // Two children: the spawn point and the single spawned enemy.
        Assert.Equal(2, spwan.transform.childCount);
        // Object.Destroy takes effect at the end of the frame, hence the steps before counting.
        Object.Destroy(first.gameObject);
        Host.Step(3);
        // With its enemy gone and the player still inside, no second enemy appears.
        Assert.Equal(1, spwan.transform.childCount);
        p.SetPlayerPosition(new Vector2(-6, 0));
        Hold(Up, 0.1f);
        // Using the checkpoint at x = -6 stores a respawn x of -6.4.
        Assert.Equal(-6.4f, Object.FindObjectOfType<GameMaster>().lastCheckpointPos.x, 2);
        p.SetPlayerPosition(Vector2.zero);
        Host.Step(3);
        // After the checkpoint, entering again spawns a new enemy.
        Assert.Equal(2, spwan.transform.childCount);
    }

    [Fact]
    public void SpwanShadowHurtsThePlayerOnceAndSpawnsItsShadow()
    {
        GameObject go = null, light = null;
        var p = World(0, 0, () =>
        {
            go = Obj("SpwanShadow", 0, 0).Box(1, 2);
            // Damage 10 with _criticalAttackRange 0, so the hit should land as a plain hit: 100
            // becomes exactly 90.
            go.With<SpwanShadow>("prefab", Enemy("Shadow"), "spawnPoint", Point(go, 2, 0), "lightEffect", light = Off("Light"),
                "_damage", 10, "_criticalHit", 2, "_criticalAttackRange", 0);
        });
        Assert.Equal(90, p.gameObject.Health());
        Assert.True(light.activeSelf);
        Assert.NotNull(go.transform.Find("Shadow(Clone)"));
        Host.Run(2.1f);
        Assert.False(light.activeSelf);
        // Health is still 90 after 2.1 s, so the spawner hurt only once. Its light has switched
        // off by then.
        Assert.Equal(90, p.gameObject.Health());
    }

    [Fact]
    public void SpawnersSpawnUnderTheirRules()
    {
        GameObject spawner = null, spirits = null, pool = null, dark = null, bright = null, barrier = null;
        var p = World(-8, 0, () =>
        {
            spawner = Obj("Spawner", -8, 3);
            // The spawner is placed at the player's x = -8.
            spawner.With<Spawner>("enemy", Enemy("Knight"), "spawnPoint", Point(spawner, -7, 3));
            Obj("SpwanActive", 0, 0).Box(1, 2).With<SpwanActive>("spawnSpirits", spirits = Off("Spirits"), "power", 1);
            Obj("SpwanDeactive", 4, 0).Box(1, 2).With<SpwanDeactive>("darkLight", dark = Obj("Dark", 0, 0), "brightLight", bright = Off("Bright"),
                "barrier", barrier = Off("Barrier"), "_selector", 1);
            pool = Obj("Pool", 0, 0).With<EnemyPoolingFalling>("prefab", Enemy("Rock"), "player", Object.FindObjectOfType<Player>().gameObject,
                "amount", 2, "instantiateGap", 1, "creatingTime", 1, "_heightPosition", 5);
        });
        // Both pooled rocks (amount 2) exist as children at once.
        Assert.Equal(2, pool.transform.childCount);
        Host.Run(1);
        // After a second the spawned Knight exists but is inactive.
        Assert.False(spawner.transform.Find("Knight(Clone)").gameObject.activeSelf);
        var rock = pool.transform.GetChild(0);
        Assert.True(rock.gameObject.activeSelf && !pool.transform.GetChild(1).gameObject.activeSelf);
        // One rock is active, the other not. The active one appears above the player: x = -8, y =
        // _heightPosition 5.
        Assert.Equal(new Vector2(-8, 5), (Vector2)rock.position);
        p.SetPlayerPosition(Vector2.zero);
        Host.Step(3);
        Assert.True(spirits.activeSelf);
        p.SetPlayerPosition(new Vector2(4, 0));
        Host.Step(3);
        // Entering SpwanDeactive turns the barrier on and both lights off. After another 0.6 s the
        // bright light is on.
        Assert.True(barrier.activeSelf && !dark.activeSelf && !bright.activeSelf);
        Host.Run(0.6f);
        Assert.True(bright.activeSelf);
    }

    [Fact]
    public void NextLevelShowsTheLevelCompleteMenuWithTheSouls()
    {
        GameObject stage = null, time = null;
        // NextLevel is parented to the PauseGame object. stage starts inactive and time starts
        // active.
        var p = World(-3, 0, () => Obj("NextLevel", 0, 0, Object.FindObjectOfType<PauseGame>().gameObject).Box(1, 2).With<NextLevel>("stageComplete", stage = Off("StageComplete"),
            "timeController", time = Obj("TimeController", 0, 0)));
        // The soul counts are zeroed, so the 40 added next are the whole total.
        var souls = p.GetComponent<CatchSouls>().Set("totalSouls", 0, "collectedSouls", 0);
        p.SendMessage("AddSouls", 40);
        p.SetPlayerPosition(Vector2.zero);
        Host.Run(2.1f);
        Assert.Equal("audioFinish", Object.FindObjectOfType<PauseGame>().GetComponent<AudioSource>().clip.name);
        Assert.True(stage.activeSelf);
        Assert.False(time.activeSelf);
        Assert.True(Object.FindObjectOfType<MenuScript>().levelCompleteMenu.activeSelf);
        // The total shown must be at least the 40 souls added, and the item menu must show the
        // same text.
        Assert.True(int.Parse(souls.totalSoulsTxt.text) >= 40);
        Assert.Equal(souls.totalSoulsTxt.text, souls.itemMenuSoulsTxt.text);
    }

    [Fact]
    public void EndGameReloadsTheSceneDeactiveEnemyRemovesEnemiesAndTurnOffOnDelayHides()
    {
        // This test registers its own scene instead of using World, so EndGame.Quit has a scene to
        // load again.
        Host.Reset();
        GameObject enemy = null, popup = null;
        Host.RegisterScene("Level", () =>
        {
            Obj("EndGame", 0, 0).With<EndGame>();
            Obj("Killzone", 0, -3).Box(4, 1).With<DeactiveEnemy>();
            enemy = Obj("Enemy", 0, 0, null, "Enemy").Body(RigidbodyType2D.Dynamic).Box(0.5f, 0.5f, false);
            // The scene callback assigns popup again each time the scene is built.
            popup = Obj("Popup", 0, 0).With<turnOffOnDelay>();
        });
        Host.LoadScene("Level");
        Host.Run(1.5f);
        // The enemy falls onto the killzone and is destroyed within 1.5 s.
        Assert.True(enemy == null);
        Assert.True(popup.activeSelf);
        Host.Run(0.6f);
        // The popup is still active at 1.5 s and off by 2.1 s.
        Assert.False(popup.activeSelf);
        var first = Object.FindObjectOfType<EndGame>();
        first.Quit();
        Host.Step(2);
        Assert.True(first == null);
        Assert.NotNull(Object.FindObjectOfType<EndGame>());
        // Quit reloaded the scene: the first EndGame is destroyed and a new one exists. popup now
        // points to the new scene's copy, which is active again.
        Assert.True(popup.activeSelf);
    }
}
