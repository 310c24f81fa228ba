/*
 * Plays scenes through Host and checks the game's screen-level behaviour: the pause and minimap
 * menus, dialogue, music and sound codes, the damage pop-up, cameras, parallax and auto-scrolling.
 * Each test calls Host.Reset and builds its objects inside Host.Scene, mostly with the Screens
 * builders. It then advances time with Host.Step or Host.Run and gives input with Kit.Tap or
 * InputSystem.Move before asserting. Some values outlive a test, such as PlayerScript.Health,
 * scoreManager.Score, the chosen language and the text speed. Tests therefore set them before use
 * or put them back at the end.
 */
using Cinemachine;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.InputSystem;
using UnityEngine.UI;
using Xunit;

public class ScreenTests
{
    [Fact]
    public void StartPausesTheGameAndStartAgainResumes()
    {
        Host.Reset();
        var player = Host.Scene(() => Screens.Stage());
        // Half a second lets the staged scene run before any input arrives.
        Host.Run(0.5f);
        var menu = Object.FindObjectOfType<MenuScript>();
        var music = Object.FindObjectOfType<PauseGame>().GetComponent<AudioSource>();
        // One tap of Start must change four things together: the pause flag, the first menu, the
        // disabled player and the stopped music.
        Kit.Tap(Screens.Start);
        Assert.True(PauseGame.gameIsPause);
        Assert.True(menu.firstMenu.activeSelf);
        Assert.False(player.enabled);
        Assert.False(music.isPlaying);
        // A second tap of the same key resumes, undoing each of the four.
        Kit.Tap(Screens.Start);
        Assert.False(PauseGame.gameIsPause);
        Assert.False(menu.firstMenu.activeSelf);
        Assert.True(player.enabled);
        Assert.True(music.isPlaying);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void SelectShowsTheMissingPanelUntilTheMinimapIsCaughtThenTheMap()
    {
        Host.Reset();
        // The item sits at x = 1.5, just right of the player at 0, so one second of walking right
        // reaches it.
        var player = Host.Scene(() => { var p = Screens.Stage(); Screens.MinimapItem(1.5f, 0.5f); return p; });
        Host.Run(0.5f);
        var menu = Object.FindObjectOfType<MenuScript>();
        // Without the item, Select opens the missing panel and still pauses the game. A second tap
        // closes the panel.
        Kit.Tap(Screens.Select);
        Assert.True(menu.miniMapMissing.activeSelf);
        Assert.True(PauseGame.gameIsPause);
        Kit.Tap(Screens.Select);
        Assert.False(menu.miniMapMissing.activeSelf);
        InputSystem.Move(Screens.Stick, Vector2.right);
        Host.Run(1f);
        InputSystem.Move(Screens.Stick, Vector2.zero);
        Host.Run(0.5f);
        Assert.True(player.GetComponent<Items>().miniMapState);
        // After pickup, Items.miniMapState is true and Select shows the map instead of the missing
        // panel. Here 0.3 s runs before the check, unlike after the first tap.
        Kit.Tap(Screens.Select);
        Host.Run(0.3f);
        Assert.True(menu.miniMap.activeSelf);
        Assert.False(menu.miniMapMissing.activeSelf);
        Assert.True(PauseGame.gameIsPause);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void CatchGameBadObjectHurtsThePlayerAndScoresOnTheFloor()
    {
        Host.Reset();
        // Health is static, so it is set to 100 before the scene. Ending at 75 means the object
        // over the player dealt 25.
        PlayerScript.Health = 100;
        Text text = null; GameObject onPlayer = null, onFloor = null;
        Host.Scene(() =>
        {
            var floor = new GameObject("floor") { tag = "floor" };
            floor.AddComponent<BoxCollider2D>().size = new Vector2(20, 1);
            var player = new GameObject("player") { tag = "Player" };
            player.AddComponent<PlayerScript>(); player.AddComponent<BoxCollider2D>();
            player.transform.position = new Vector3(-3, 1, 0);
            text = new GameObject("score").AddComponent<Text>();
            text.gameObject.AddComponent<scoreManager>().scoreText = text;
            // Both objects start at y = 4. One falls onto the player at x = -3, the other onto the
            // 20-wide floor at x = 3.
            onPlayer = Screens.BadObject(-3, 4); onFloor = Screens.BadObject(3, 4);
        });
        // Score is static and starts at 5. The expected 1 and the text "Score: 1" mean one landing
        // took 4 off.
        scoreManager.Score = 5;
        Host.Run(1.5f);
        Assert.Equal(75, PlayerScript.Health);
        Assert.Equal(1, scoreManager.Score);
        Assert.Equal("Score: 1", text.text);
        // Two more seconds later, the floor object has been destroyed while the one that hit the
        // player still exists.
        Host.Run(2f);
        Assert.True(onFloor == null);
        Assert.True(onPlayer != null);
    }

    [Fact]
    public void ChangeColorKeysSetTheSpriteColour()
    {
        Host.Reset();
        var sprite = Host.Scene(() => { var go = new GameObject("cube"); go.AddComponent<ChangeColor>(); return go.AddComponent<SpriteRenderer>(); });
        foreach (var (key, colour) in new[] { (KeyCode.R, Color.red), (KeyCode.G, Color.green), (KeyCode.Y, Color.yellow), (KeyCode.B, Color.blue) })
        {
            // Each key is held for exactly one step and released before the next key, so every
            // colour comes from a single key.
            Input.SetKey(key, true); Host.Step(); Input.SetKey(key, false);
            Assert.Equal(colour, sprite.color);
        }
    }

    [Fact]
    public void ParallaxShiftsByItsMultiplierAndWrapsAfterATextureWidth()
    {
        Host.Reset();
        GameObject cam = null; Transform layer = null;
        Host.Scene(() =>
        {
            cam = new GameObject("CameraFollow");
            var bg = new GameObject("bg");
            // Sprite.Create uses 100 pixels per unit by default, so the 400-pixel texture is 4
            // units wide.
            bg.AddComponent<SpriteRenderer>().sprite = Sprite.Create(new Texture2D(400, 200));
            bg.AddComponent<Parallax>().Set("effectMultiplier", new Vector2(0.5f, 0f), "cameraFollow", cam);
            layer = bg.transform;
        });
        // This step runs with the camera at the origin, so the later moves are measured from
        // there.
        Host.Step();
        // The camera moves 2 with a multiplier of 0.5, so the layer shifts 1.
        cam.transform.position = new Vector3(2, 0, 0); Host.Step();
        Assert.Equal(1f, layer.position.x, 3);
        // Unwrapped, the move to 10 would put the layer at 1 + 8 × 0.5 = 5, more than one 4-unit
        // width behind the camera. The wrap instead puts it at 11.
        cam.transform.position = new Vector3(10, 0, 0); Host.Step();
        Assert.Equal(11f, layer.position.x, 3);
    }

    [Fact]
    public void CircleBackgroundTurnsAtItsAngularSpeed()
    {
        Host.Reset();
        var bg = Host.Scene(() => new GameObject("circle").AddComponent<CircleBackground>().Set("_angularSpeed", 90f));
        Host.Run(1f);
        // 90 degrees per second for one second gives close to 90. The lower bound allows the
        // summed frame times to fall slightly short.
        Assert.InRange(bg.transform.eulerAngles.z, 87f, 90f);
    }

    [Fact]
    public void NeitherPauseNorMinimapOpensWhileDyingOrAtABonfire()
    {
        Host.Reset();
        // The checkpoint is at x = 2 and the player is staged at x = 2, on top of it.
        var player = Host.Scene(() => { Level.Checkpoint(2, 0.5f); return Screens.Stage(2); });
        var menu = Object.FindObjectOfType<MenuScript>();
        Host.Run(0.5f);
        // Pushing up on the checkpoint for 0.3 s puts the player at the bonfire. While there,
        // neither Start nor Select may pause or open a panel.
        InputSystem.Move(Screens.Stick, Vector2.up);
        Host.Run(0.3f);
        Kit.Tap(Screens.Start);
        Kit.Tap(Screens.Select);
        Assert.False(PauseGame.gameIsPause);
        Assert.False(menu.firstMenu.activeSelf || menu.miniMapMissing.activeSelf);
        InputSystem.Move(Screens.Stick, Vector2.zero);
        Host.Run(0.8f);
        // 500 damage, then 0.3 s of dying. Again neither key may open a menu or pause.
        player.GetComponent<PlayerHealth>().AddDamage(500, false);
        Host.Run(0.3f);
        Kit.Tap(Screens.Start);
        Kit.Tap(Screens.Select);
        Assert.False(PauseGame.gameIsPause);
        Assert.False(menu.firstMenu.activeSelf || menu.miniMapMissing.activeSelf);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void EachMenuPanelMethodOpensItsPanelAndSelectsItsFirstButton()
    {
        Host.Reset();
        var menu = Host.Scene(() => Level.Pause().GetComponentInChildren<MenuScript>());
        foreach (var (method, panel, first) in new[] {
            ("FirstMenu", "firstMenu", "firstSelection"), ("ControllerMenu", "controllerMenu", "controllerSelection"),
            ("GamepadMenu", "gamepadMenu", "gamepadSelection"), ("KeyboardMenu", "keyboardMenu", "keyboardSelection"),
            ("LanguageMenu", "languageMenu", "languageSelection"), ("ItemMenu", "itemMenu", "itemSelection"),
            ("LevelMenu", "selectionMenu", "levelSelection"), ("HistoryMenu", "historyMenu", "historySelection"),
            ("PowerUpMenu1", "powerUpMenu1", "powerUpSelection1"), ("PowerUpMenu2", "powerUpMenu2", "powerUpSelection2"),
            ("PowerUpMenu3", "powerUpMenu3", "powerUpSelection3"), ("PowerUpMenu4", "powerUpMenu4", "powerUpSelection4"),
            ("DialogueMenu", "dialogueBoxMenu", "dialogueBoxSelection"), ("TextSpeedMenu", "textSpeedMenu", "textSpeedSlection"),
            ("QuitGameMenu", "quitGameMenu", "quitGameSelection"), ("DeathMenu", "deathMenu", "deathSelection"),
            ("LevelCompleteMenu", "levelCompleteMenu", "levelCompleteSelection"), ("SaveGameMenu", "saveMenu", "saveSelection"),
            ("LoadGameMenu", "loadMenu", "loadSelection") })
        {
            // Each panel method is looked up by name. If a name is missing, GetMethod returns null
            // and the Invoke call throws. The method name is the message of the next assert.
            typeof(MenuScript).GetMethod(method).Invoke(menu, null);
            Assert.True(menu.Get<GameObject>(panel).activeSelf, method);
            // The panel's first button must become the EventSystem's current selection.
            Assert.Same(menu.Get<GameObject>(first), EventSystem.current.currentSelectedGameObject);
        }
    }

    [Fact]
    public void QuitEndsTheRunAndRetryShowsTheGameOverMenu()
    {
        Host.Reset();
        GameObject title = null, gameOver = null;
        Host.Scene(() =>
        {
            gameOver = new GameObject("GameOverMenu"); gameOver.SetActive(false);
            title = new GameObject("GameOverTitle");
            title.AddComponent<GameOverTItle>().gameOverMenu = gameOver;
            title.AddComponent<QuitGame>();
        });
        // One step lets both components start before their methods are called.
        Host.Step();
        title.GetComponent<GameOverTItle>().RetryMenu();
        Assert.False(title.activeSelf);
        Assert.True(gameOver.activeSelf);
        title.GetComponent<QuitGame>().Quit();
        // Quitting is observed through Host.QuitRequested.
        Assert.True(Host.QuitRequested);
    }

    [Fact]
    public void ButtonPlaysItsHoverAndClickSounds()
    {
        Host.Reset();
        var hover = new AudioClip(); var click = new AudioClip();
        var sound = Host.Scene(() =>
        {
            var button = new GameObject("Button");
            button.AddComponent<AudioSource>();
            return button.AddComponent<ClickSound>().Set("hoverSound", hover, "clickSound", click);
        });
        var audio = sound.GetComponent<AudioSource>();
        sound.HoverEffect();
        Assert.Same(hover, audio.clip); Assert.True(audio.isPlaying);
        sound.ClickEffect();
        // One AudioSource is used for both sounds: its clip is swapped each time. A play count of
        // 2 shows that the click played after the hover.
        Assert.Same(click, audio.clip); Assert.Equal(2, audio.playCount);
    }

    [Fact]
    public void DialogueTypesTheChosenLanguageLetterByLetterAndItsEndGivesBackPauseAndMinimap()
    {
        Host.Reset();
        DialogueTrigger talk = null;
        var player = Host.Scene(() => { var p = Screens.Stage(); talk = Screens.Talk(); return p; });
        var menu = Object.FindObjectOfType<MenuScript>();
        var box = Object.FindObjectOfType<DialogueManager>();
        // Index 1 selects the second dialogue, so the name shown is "Guia".
        menu.LanguageSelection(1);
        Host.Run(0.5f);
        // At speed 1, one letter appears per step. The trigger already shows "H", and two more
        // steps give "Hol".
        box.TextSpeed(1);
        talk.TriggerDialogue();
        Assert.True(menu.dialogueBoxMenu.activeSelf);
        Assert.Equal("Guia", box.nameText.text);
        Assert.Equal("H", box.dialogueText.text);
        Host.Step(2);
        Assert.Equal("Hol", box.dialogueText.text);
        Host.Run(0.5f);
        Assert.Equal("Hola amigo", box.dialogueText.text);
        // While the box is open, Start must not pause.
        Kit.Tap(Screens.Start);
        Assert.False(PauseGame.gameIsPause);
        box.DisplayNextSentence();
        Host.Run(0.5f);
        Assert.Equal("Adios", box.dialogueText.text);
        // Moving past the last sentence closes the box and gives back pausing and the minimap.
        // Start then pauses again.
        box.DisplayNextSentence();
        Host.Step();
        Assert.False(menu.dialogueBoxMenu.activeSelf);
        Assert.True(player.GetComponent<PlayerHealth>().GetCanPause());
        Assert.True(player.GetCanMiniMap());
        Kit.Tap(Screens.Start);
        Assert.True(PauseGame.gameIsPause);
        // The language goes back to 0 so later tests see the first-language text.
        menu.LanguageSelection(0);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void ChosenLanguageAndTextSpeedOutliveASceneReload()
    {
        Host.Reset();
        Host.RegisterScene("Level1", () => { Screens.Stage(); Screens.Talk(); });
        Host.LoadScene("Level1");
        Host.Step();
        Object.FindObjectOfType<MenuScript>().LanguageSelection(1);
        // Spanish and speed 3 are chosen before the reload. After it, 0.1 s of typing shows "Guia"
        // and "Hol", so both settings survived.
        Object.FindObjectOfType<DialogueManager>().TextSpeed(3);
        Host.LoadScene("Level1");
        Host.Run(0.5f);
        var box = Object.FindObjectOfType<DialogueManager>();
        Object.FindObjectOfType<DialogueTrigger>().TriggerDialogue();
        Host.Run(0.1f);
        Assert.Equal("Guia", box.nameText.text);
        Assert.Equal("Hol", box.dialogueText.text);
        // Both settings go back to language 0 and speed 1 for the tests that follow.
        Object.FindObjectOfType<MenuScript>().LanguageSelection(0);
        box.TextSpeed(1);
    }

    [Fact]
    public void HistoryPanelsOpenTheirPowerUpMenuOrTurnThemselvesOff()
    {
        Host.Reset();
        HistoryScript tutorial = null;
        // History(1, 2) opens power-up menu 2, selects its button and turns off the
        // TimeController. History(0, 0) stays on at 0.5 s and is off by 7.5 s.
        Host.Scene(() => { Screens.Stage(); Screens.History(1, 2); tutorial = Screens.History(0, 0); });
        var menu = Object.FindObjectOfType<MenuScript>();
        Host.Run(0.5f);
        Assert.True(menu.powerUpMenu2.activeSelf);
        Assert.Same(menu.powerUpSelection2, EventSystem.current.currentSelectedGameObject);
        Assert.False(GameObject.Find("HUD").transform.Find("TimeController").gameObject.activeSelf);
        Assert.True(tutorial.gameObject.activeSelf);
        Host.Run(7f);
        Assert.False(tutorial.gameObject.activeSelf);
    }

    [Fact]
    public void MusicCodesPickTheirClipsAndZonesAndTheBossSwitchThem()
    {
        Host.Reset();
        var player = Host.Scene(() =>
        {
            var p = Screens.Stage();
            Screens.Zone<SoundController>(1.5f).Set("_selector1", 1, "_selector2", 7);
            Screens.Zone<BossFightSound>(4f, GameObject.Find("PauseGame"));
            return p;
        });
        var pause = Object.FindObjectOfType<PauseGame>();
        var music = pause.GetComponent<AudioSource>();
        Host.Step();
        // Codes 1 to 8 map in order to these clip names, so code n gives clips[n - 1].
        string[] clips = { "audio1", "audio2", "audio3", "audioMenuStart", "audioBoss", "audioFinish", "audioLevel2", "audioLevel3" };
        for (int code = 1; code <= 8; code++)
        {
            pause.SoundMaster(code);
            Assert.Equal(clips[code - 1], music.clip.name);
        }
        // Music is set back to code 1 before walking, so every change comes from a zone.
        pause.SoundMaster(1);
        // The SoundController zone spans x 1 to 2. Inside it, the music is selector 2's code 7,
        // "audioLevel2".
        Screens.WalkTo(player, 1.5f);
        Assert.Equal("audioLevel2", music.clip.name);
        // At 2.8 the player has left the zone, and the music becomes selector 1's code 1,
        // "audio1".
        Screens.WalkTo(player, 2.8f);
        Assert.Equal("audio1", music.clip.name);
        // The boss zone spans x 3.5 to 4.5, so x = 3.8 is inside it and switches to "audioBoss",
        // which must be playing.
        Screens.WalkTo(player, 3.8f);
        Assert.Equal("audioBoss", music.clip.name);
        Assert.True(music.isPlaying);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void PlayerAndEnemySoundCodesSetAndPlayTheirClips()
    {
        Host.Reset();
        // The skeleton stands at x = 0.9, close to the player at 0, when J is tapped.
        var player = Host.Scene(() => { var p = Screens.Stage(); Level.Skeleton(0.9f, 0.5f); return p; });
        var skeleton = Object.FindObjectOfType<SkeletonMove>().GetComponent<AudioSource>();
        var audio = player.GetComponent<AudioSource>();
        Host.Run(0.3f);
        Kit.Tap("<Keyboard>/j");
        Host.Run(0.1f);
        // About 0.1 s after the tap, the player's source holds the attack clip and is playing. By
        // 0.3 s, the skeleton's own source plays its damage clip.
        Assert.Equal("audioAttack", audio.clip.name);
        Assert.True(audio.isPlaying);
        Host.Run(0.2f);
        Assert.Equal("_audioDamage", skeleton.clip.name);
        Assert.True(skeleton.isPlaying);
        // Sending SoundDamage by message with 10 switches the player's source to the heart clip
        // and sets it to loop.
        player.SendMessage("SoundDamage", 10);
        Assert.Equal("audioHeartAttack", audio.clip.name);
        Assert.True(audio.loop);
    }

    [Fact]
    public void DamagePopUpShowsTheAmountThenRisesFadesAndIsDestroyed()
    {
        Host.Reset();
        Host.Scene(Level.Assets);
        var popUp = DamagePopUp.Create(new Vector2(1, 2), 12, 5, true);
        var text = popUp.GetComponent<TextMeshPro>();
        // The amount 12 becomes the text. The expected colour and the font size of 1.5 are the
        // values for this call's arguments.
        Assert.Equal("12", text.text);
        Assert.Equal(new Color(0.95f, 0.082f, 0.059f, 0.78f), text.color);
        Assert.Equal(1.5f, text.fontSize);
        Host.Run(0.54f);
        // By 0.54 s the pop-up has risen more than 0.3 above y = 2. Its alpha lies between 0.01
        // and 0.7, so it has faded but is not yet gone.
        Assert.True(popUp.transform.position.y > 2.3f);
        Assert.InRange(text.color.a, 0.01f, 0.7f);
        Host.Run(0.1f);
        // 0.1 s later the object has been destroyed; Unity's overloaded == makes it compare equal
        // to null.
        Assert.True(popUp == null);
    }

    [Fact]
    public void FollowCameraTracksThePlayerWithinItsClamps()
    {
        Host.Reset();
        Transform cam = null;
        var player = Host.Scene(() =>
        {
            var p = Screens.Stage(2);
            cam = new GameObject("CameraFollow").transform;
            cam.position = new Vector3(0, 0, -10);
            cam.gameObject.AddComponent<CameraFollow1>().player = p.transform;
            return p;
        });
        Host.Step();
        // The first step puts the camera straight over the player while keeping z at -10.
        Assert.Equal(new Vector3(player.transform.position.x, player.transform.position.y, -10), cam.position);
        player.transform.position = new Vector3(-300, -70, 0);
        Host.Step();
        // A player at (-300, -70) is past the clamps, so the camera stops at x = -271.97 and y =
        // -59.35.
        Assert.Equal(new Vector3(-271.97f, -59.35f, -10), cam.position);
    }

    [Fact]
    public void RoomZoneShowsItsRoomWhileThePlayerIsInside()
    {
        Host.Reset();
        GameObject room = null;
        var player = Host.Scene(() =>
        {
            var p = Screens.Stage();
            room = new GameObject("Room"); room.SetActive(false);
            Screens.Zone<CameraController>(1.5f).Set("virtualCamera", Screens.VirtualCamera("RoomCamera"), "roomActive", room);
            return p;
        });
        // The CameraController zone spans x 1 to 2. The room is active while the player is inside
        // and turned off again at x = 3.
        Screens.WalkTo(player, 1.5f);
        Assert.True(room.activeSelf);
        Screens.WalkTo(player, 3f);
        Assert.False(room.activeSelf);
    }

    [Fact]
    public void CameraManagerZoneFadesAndRaisesItsCameraThenLowersItAndFadesBack()
    {
        Host.Reset();
        Animator fade = null; CinemachineVirtualCamera vcam = null;
        var player = Host.Scene(() =>
        {
            var p = Screens.Stage();
            fade = Screens.Crossfade();
            vcam = Screens.VirtualCamera("ZoneCamera").GetComponent<CinemachineVirtualCamera>();
            Screens.Zone<CameraManager>(1.5f).Set("virtualCamera", vcam.gameObject, "crossFade", fade.gameObject, "player", p.gameObject);
            return p;
        });
        // Reaching 1.2 crosses the zone's edge at x = 1, which sets the crossfade's Start trigger
        // but not End.
        Screens.WalkTo(player, 1.2f);
        Assert.True(fade.GetBool("Start"));
        Assert.False(fade.GetBool("End"));
        Host.Run(0.5f);
        // Half a second after entering, the zone camera's priority is 100. After leaving it is 10,
        // and End is set only once the 2 s run has passed.
        Assert.Equal(100, vcam.Priority);
        Screens.WalkTo(player, 3f);
        Assert.Equal(10, vcam.Priority);
        Assert.False(fade.GetBool("End"));
        Host.Run(2f);
        Assert.True(fade.GetBool("End"));
    }

    [Fact]
    public void StageZoneMovesThePlayerToTheExitUnderTheFadeAndSwapsCameras()
    {
        Host.Reset();
        Animator fade = null; GameObject enter = null, exit = null;
        var player = Host.Scene(() =>
        {
            var p = Screens.Stage();
            fade = Screens.Crossfade();
            enter = Screens.VirtualCamera("EnterCamera"); exit = Screens.VirtualCamera("ExitCamera", false);
            var point = new GameObject("PointExit").transform;
            point.position = new Vector3(10, 0.5f, 0);
            Screens.Zone<CameraStages>(1.5f).Set("cameraEnter", enter, "cameraExit", exit, "crossfade", fade.gameObject,
                "pointExit", point, "pointEnter", point, "player", p.transform, "_timeFadeIn", 0.5f, "_timeFadeOut", 0.5f);
            return p;
        });
        // The walk stops as soon as the fade starts, so the player is still short of x = 1 at the
        // zone's edge.
        Screens.WalkTo(player, 2f, () => fade.GetBool("Start"));
        Assert.True(player.transform.position.x < 1f);
        // 0.6 s covers the 0.5 s fade-in. By then the exit camera is on with priority 100 and the
        // player is at the exit point, x = 10.
        Host.Run(0.6f);
        Assert.True(exit.activeSelf);
        Assert.Equal(100, exit.GetComponent<CinemachineVirtualCamera>().Priority);
        Assert.Equal(10f, player.transform.position.x, 1);
        Assert.False(fade.GetBool("End"));
        // End is set after the further 0.5 s fade-out, and the enter camera is then off.
        Host.Run(0.5f);
        Assert.True(fade.GetBool("End"));
        Assert.False(enter.activeSelf);
        // Walking right from x = 10 past 10.3 shows the player can move again after the transfer.
        InputSystem.Move(Screens.Stick, Vector2.right);
        Host.Run(0.5f);
        Assert.True(player.transform.position.x > 10.3f);
    }

    [Fact]
    public void ShakeZoneSetsTheAmplitudeAndItGoesBackToZero()
    {
        Host.Reset();
        var player = Host.Scene(() => { var p = Screens.Stage(); Screens.Zone<ShakeCamera>(1.5f).Set("_amplitudShake", 3f, "_timeShake", 2f); return p; });
        var noise = Object.FindObjectOfType<CinemachineVirtualCamera>().GetCinemachineComponent<CinemachineBasicMultiChannelPerlin>();
        Screens.WalkTo(player, 1.2f);
        // Entering the zone sets the noise amplitude to the zone's 3, and leaving sets it back to
        // 0.
        Assert.Equal(3f, noise.m_AmplitudeGain);
        Screens.WalkTo(player, 3f);
        Assert.Equal(0f, noise.m_AmplitudeGain);
        // Damage sets the amplitude to 1 at once, and it is back to 0 within 0.2 s.
        player.GetComponent<PlayerHealth>().AddDamage(10, false);
        Assert.Equal(1f, noise.m_AmplitudeGain);
        Host.Run(0.2f);
        Assert.Equal(0f, noise.m_AmplitudeGain);
    }

    [Fact]
    public void AutoScrollingSnapsToItsPointMovesToTheOtherAndStopsAtTheLimit()
    {
        Host.Reset();
        Rigidbody2D scroller = null; Collider2D right = null;
        var player = Host.Scene(() =>
        {
            var p = Screens.Stage();
            var left = Screens.Zone<AutoScrollingActivate>(1.5f);
            right = Screens.Zone<AutoScrollingActivate>(5f).Set("_isRight", true).GetComponent<Collider2D>();
            Screens.Zone<AutoScrollingActivate>(7f).Set("_canActivate", true);
            var go = new GameObject("AutoScrolling");
            scroller = go.AddComponent<Rigidbody2D>(); scroller.bodyType = RigidbodyType2D.Kinematic;
            go.AddComponent<AutoCameraScrolling>().Set("_leftPoint", left.transform, "_rightPoint", right.transform,
                "_speed", 4f, "_limit", 0.2f, "_timeWaiting", 0.5f);
            return p;
        });
        // Touching the left activator at 1.5 snaps the scroller to the left point.
        Screens.WalkTo(player, 1.2f);
        Assert.Equal(1.5f, scroller.position.x, 3);
        Host.Run(1f);
        Assert.True(scroller.position.x > 2.5f);
        // While it moves, the right activator is disabled. At speed 4, the scroller is past 2.5
        // after one second.
        Assert.False(right.enabled);
        Host.Run(1f);
        // It stops within the 0.2 limit of the right point at 5, with its velocity cleared.
        Assert.InRange(scroller.position.x, 4.8f, 5f);
        Assert.Equal(Vector2.zero, scroller.velocity);
        // Passing the third activator at 7 leaves the scroller where it stopped, and the right
        // activator is enabled again.
        Screens.WalkTo(player, 8.5f);
        Assert.InRange(scroller.position.x, 4.8f, 5f);
        Assert.True(right.enabled);
        Assert.Empty(Host.Errors);
    }
}
