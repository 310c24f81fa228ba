/*
 * Tests that drive the player through gamepad and keyboard bindings, toggle the pause menu and
 * round-trip the save system through a temporary folder named by GAME_DATA_PATH. World builds the
 * stage with the pause menu and runs 0.3 s so the player has settled before any input. SaveAll
 * fills a scene with collected items and state, then writes three saves. The load tests reset Host
 * and build a fresh scene to load into, so nothing carries over except the files.
 */
using System;
using Object = UnityEngine.Object;
using System.IO;
using UnityEngine;
using UnityEngine.InputSystem;
using Xunit;
using static Kit;

public class InputSaveTests
{
    // Ground from x = -10 to 10 (top at y = 0), the player standing at x, the pause menu and its savers.
    static Player World(float x = 0f, Action extra = null)
    {
        Host.Scene(() =>
        {
            // Unlike FixTests, the extra objects are created before the layers, ground and player.
            extra?.Invoke();
            Level.Layers();
            Level.Ground(0f, -0.5f, 20f);
            Level.Player(x, 0.5f);
            Level.GameMaster();
            Level.MainCamera();
            Level.Assets();
            Level.Pause();
        });
        // Running 0.3 s lets the player land on the ground before tests tap jump or read his
        // position.
        Host.Run(0.3f);
        return Object.FindObjectOfType<Player>();
    }

    [Fact]
    public void JumpBindingLiftsAGroundedPlayer()
    {
        Host.Reset();
        var body = World().GetComponent<Rigidbody2D>();
        Tap("<Gamepad>/buttonSouth");
        // One tapped frame is enough to give the grounded player an upward velocity.
        Assert.True(body.velocity.y > 0f);
        Host.Run(0.1f);
        // The player started at y = 0.5, so above 0.6 after 0.1 s means he rose by more than 0.1.
        Assert.True(body.position.y > 0.6f);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void StickMovesRightAndKeyboardLeftFlipsThePlayer()
    {
        Host.Reset();
        var player = World();
        InputSystem.Move("<Gamepad>/leftStick", Vector2.right);
        Host.Run(0.2f);
        Assert.True(player.GetComponent<Rigidbody2D>().velocity.x > 0f);
        Assert.True(player.transform.localScale.x > 0f);
        // The stick is returned to centre before A is pressed, so only the keyboard drives the
        // second half of the test.
        InputSystem.Move("<Gamepad>/leftStick", Vector2.zero);
        InputSystem.Press("<Keyboard>/a");
        Host.Run(0.2f);
        Assert.True(player.transform.localScale.x < 0f);
        Assert.True(player.GetComponent<Rigidbody2D>().velocity.x < 0f);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void StartBindingPausesAndResumes()
    {
        Host.Reset();
        var player = World();
        // firstMenu is read before pausing so its active flag can be checked both ways.
        var firstMenu = Object.FindObjectOfType<MenuScript>().firstMenu;
        Tap("<Gamepad>/start");
        Assert.True(PauseGame.gameIsPause);
        Assert.True(firstMenu.activeSelf);
        Assert.False(player.enabled);
        Tap("<Keyboard>/escape");
        Assert.False(PauseGame.gameIsPause);
        Assert.False(firstMenu.activeSelf);
        Assert.True(player.enabled);
        Assert.Empty(Host.Errors);
    }

    // Runs body with GAME_DATA_PATH on a fresh temp folder, then restores the variable.
    static void WithDataFolder(Action<string> body)
    {
        string old = Environment.GetEnvironmentVariable("GAME_DATA_PATH");
        // The "N" format gives 32 hex digits with no hyphens, so each call gets its own empty
        // folder.
        string dir = Path.Combine(Path.GetTempPath(), "game-save-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        Environment.SetEnvironmentVariable("GAME_DATA_PATH", dir);
        try { body(dir); }
        finally
        {
            // This runs even if body throws. Setting the variable to a null old value removes it
            // again.
            Environment.SetEnvironmentVariable("GAME_DATA_PATH", old);
            // The delete is recursive, so any save files written inside the folder go with it.
            Directory.Delete(dir, true);
        }
    }

    // Saves a player that gathered 120 souls, silver key 2, a gold key and boots 2 in play and holds the blue
    // ring, with that key, a chest and a bonfire taken.
    static Vector3 SaveAll()
    {
        var player = World(3f, () =>
        {
            // The souls and keys lie at x = 3, where the player stands, and the boots lie one unit
            // to his right.
            PlayerWorld.Soul(3f, 120);
            PlayerWorld.Pickup<KeySilver>(3f, "_selector", 2);
            PlayerWorld.Pickup<KeyGold>(3f, "_selector", 1);
            PlayerWorld.Pickup<BootsCollect>(4f, "_selection", 2);
        });
        Host.Run(1f);
        InputSystem.Move(PlayerWorld.Stick, Vector2.right);
        // The test fails here unless the player reaches the boots and _bootsState becomes 2 within
        // one second of holding right.
        Assert.True(Until(() => player.Get<int>("_bootsState") == 2, 1f));
        InputSystem.Move(PlayerWorld.Stick, Vector2.zero);
        player.MagicMasterBlue(1);
        var items = Object.FindObjectOfType<ObjectLevelsSpwan>();
        items.StockingSilverChest(1); items.StockingCheckPoint(3);
        // These three saves are the three files the round-trip test counts in the data folder.
        player.SavePlayer();
        Object.FindObjectOfType<LoadScenes>().SaveLevel();
        items.SaveItems();
        return player.transform.position;
    }

    [Fact]
    public void SaveWritesTheFolderAndLoadPlayerRestoresAFreshScene()
    {
        WithDataFolder(dir =>
        {
            Host.Reset();
            Vector3 saved = SaveAll();
            Assert.Equal(3, Directory.GetFiles(dir).Length);

            Host.Reset();
            var player = World();
            player.LoadPlayer();
            // The test expects the restored x to be 0.4 to the left of the position SaveAll
            // returned, while y comes back unchanged.
            Assert.Equal(saved.x - 0.4f, player.transform.position.x, 4);
            Assert.Equal(saved.y, player.transform.position.y, 4);
            Assert.Equal(120, player.GetComponent<CatchSouls>()._soulCatch);
            Assert.Equal(1, player.GetComponent<Items>().Get<int>("_keySilver"));
            Assert.Equal(1, player.GetComponent<Items>().Get<int>("_keyGold"));
            Assert.Equal(2, player.Get<int>("_bootsState"));
            Assert.Equal(1, player.Get<int>("_magicBlue"));
            Assert.Equal(new Vector3(0, 1, 0), player.Get<Vector3>("_magicSelect"));
            var items = Object.FindObjectOfType<ObjectLevelsSpwan>();
            Assert.True(items.silverKey2 && items._silverChest1 && items.bonFire3);
            Assert.Empty(Host.Errors);
        });
    }

    [Fact]
    public void LoadPlayerRestoresNothingWhenTheSavedLevelDiffers()
    {
        WithDataFolder(dir =>
        {
            Host.Reset();
            SaveAll();
            Host.Reset();
            var player = World();
            // The level name no longer matches the one saved in Level1's scene, so LoadPlayer must
            // leave the player at x = 0 and keep the soul count and items at their defaults.
            player.level = "Level2";
            player.LoadPlayer();
            Assert.True(Mathf.Abs(player.transform.position.x) < 0.01f);
            Assert.Equal(0, player.GetComponent<CatchSouls>()._soulCatch);
            var items = Object.FindObjectOfType<ObjectLevelsSpwan>();
            Assert.False(items.silverKey2 || items._silverChest1 || items.bonFire3);
        });
    }

    [Fact]
    public void LoadLevelLoadsTheSavedSceneByName()
    {
        WithDataFolder(dir =>
        {
            Host.Reset();
            // Each scene holds only the pause menu, which is where the LoadScenes component found
            // below comes from.
            Host.RegisterScene("Level1", () => Level.Pause());
            Host.RegisterScene("Level2", () => Level.Pause());
            Host.LoadScene("Level1");
            var scenes = Object.FindObjectOfType<LoadScenes>();
            scenes.level = "Level2";
            scenes.SaveLevel();
            Host.LoadScene("Level1");
            Object.FindObjectOfType<LoadScenes>().LoadLevel();
            Host.Step();
            Assert.Equal("Level2", Host.ActiveScene);
        });
    }

    [Fact]
    public void LoadingWithNoSaveLogsAnErrorAndGivesNull()
    {
        WithDataFolder(dir =>
        {
            Host.Reset();
            // The fresh folder holds no save, so the load gives null and logs exactly one error.
            Assert.Null(SaveSystem.LoadPlayer());
            Assert.Single(Host.Errors);
        });
    }
}
