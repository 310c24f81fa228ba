using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class ScreenTests
{
    [Fact]
    public void CatchGameBadObjectHurtsThePlayerAndScoresOnTheFloor()
    {
        Host.Reset();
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
            onPlayer = Screens.BadObject(-3, 4); onFloor = Screens.BadObject(3, 4);
        });
        scoreManager.Score = 5;
        Host.Run(1.5f);
        Assert.Equal(75, PlayerScript.Health);
        Assert.Equal(1, scoreManager.Score);
        Assert.Equal("Score: 1", text.text);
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
            bg.AddComponent<SpriteRenderer>().sprite = Sprite.Create(new Texture2D(400, 200));
            bg.AddComponent<Parallax>().Set("effectMultiplier", new Vector2(0.5f, 0f), "cameraFollow", cam);
            layer = bg.transform;
        });
        Host.Step();
        cam.transform.position = new Vector3(2, 0, 0); Host.Step();
        Assert.Equal(1f, layer.position.x, 3);
        cam.transform.position = new Vector3(10, 0, 0); Host.Step();
        Assert.Equal(11f, layer.position.x, 3);
    }

    [Fact]
    public void CircleBackgroundTurnsAtItsAngularSpeed()
    {
        Host.Reset();
        var bg = Host.Scene(() => new GameObject("circle").AddComponent<CircleBackground>().Set("_angularSpeed", 90f));
        Host.Run(1f);
        Assert.InRange(bg.transform.eulerAngles.z, 87f, 90f);
    }

    [Fact]
    public void EachMenuPanelMethodOpensItsPanelAndSelectsItsFirstButton()
    {
        Host.Reset();
        var menu = Host.Scene(Screens.Menu);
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
            typeof(MenuScript).GetMethod(method).Invoke(menu, null);
            Assert.True(menu.Get<GameObject>(panel).activeSelf, method);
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
        Host.Step();
        title.GetComponent<GameOverTItle>().RetryMenu();
        Assert.False(title.activeSelf);
        Assert.True(gameOver.activeSelf);
        title.GetComponent<QuitGame>().Quit();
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
        Assert.Same(click, audio.clip); Assert.Equal(2, audio.playCount);
    }
}
