/*
 * Builds the scene pieces the screen tests share: a staged player, a minimap pickup, falling bad
 * objects, trigger zones, virtual cameras, a crossfade animator, and dialogue and history
 * components. It also has a helper that walks the player with the stick. Most builders create a
 * bare GameObject, add the components the game scripts read, and return it or one of its
 * components. Tests call them inside a Host.Scene callback and then drive them with the input
 * paths declared here.
 */
using Cinemachine;
using UnityEngine;
using UnityEngine.InputSystem;

public static class Screens
{
    /// <summary>
    /// Input control paths for the pause key, the minimap key and the gamepad left stick. Tests tap
    /// or move these paths rather than calling the menu code directly.
    /// </summary>
    public const string Start = "<Keyboard>/escape", Select = "<Keyboard>/tab", Stick = "<Gamepad>/leftStick";

    /// <summary>Ground from x = -20 to 20 (top at y = 0), the player at x, the pause menus, camera and assets.</summary>
    public static Player Stage(float x = 0)
    {
        // The 0 and 40 passed before x match the ground in the summary: centred at 0 and 40 wide,
        // so it runs from -20 to 20.
        return Kit.Stage(0, 40, x).GetComponent<Player>();
    }

    public static GameObject MinimapItem(float x, float y)
    {
        var go = new GameObject("MinimapItem");
        go.transform.position = new Vector3(x, y, 0);
        // A trigger collider, so walking into the item raises a trigger event instead of blocking
        // the player.
        go.AddComponent<BoxCollider2D>().isTrigger = true;
        go.AddComponent<SpriteRenderer>();
        go.AddComponent<AudioSource>();
        var power = Level.Inactive(go, "MenuPower");
        go.AddComponent<MinimapItem>().Set("menuPower", power, "itemEffect", Level.Blank("ItemEffect"),
            "audioStart", new AudioClip(), "audioPick", new AudioClip());
        return go;
    }

    public static GameObject BadObject(float x, float y)
    {
        var go = new GameObject("badObject");
        go.transform.position = new Vector3(x, y, 0);
        // Rigidbody2D is dynamic by default, so the object falls under gravity onto whatever lies
        // beneath it.
        go.AddComponent<Rigidbody2D>(); go.AddComponent<BoxCollider2D>(); go.AddComponent<badObject>();
        return go;
    }

    /// <summary>Walks the player with the stick until it passes x (or done), then lets go.</summary>
    public static void WalkTo(Player p, float x, System.Func<bool> done = null)
    {
        // side is +1 or -1 toward the target, and Mathf.Sign gives +1 when the distance is 0. For
        // example, with the player at 0 and x = 1.5, side is 1 and the loop runs while 1.5 - pos >
        // 0. If the player already stands on x, the product is 0 and no step runs.
        float side = Mathf.Sign(x - p.transform.position.x);
        InputSystem.Move(Stick, new Vector2(side, 0));
        // The cap of 500 steps keeps the test from hanging if the player never arrives. done lets
        // a caller stop early, as the stage-zone test does once the fade starts.
        for (int i = 0; i < 500 && side * (x - p.transform.position.x) > 0 && !(done?.Invoke() ?? false); i++) Host.Step();
        // Releases the stick so the player does not keep walking after the call returns.
        InputSystem.Move(Stick, Vector2.zero);
    }

    /// <summary>A trigger zone 1 wide and 2 high standing on the ground at x.</summary>
    public static T Zone<T>(float x, GameObject parent = null) where T : Component
    {
        // With a parent, the zone is created as that object's child, as the boss music zone is
        // under PauseGame.
        var go = parent != null ? Level.Child(parent, typeof(T).Name) : new GameObject(typeof(T).Name);
        // A centre of y = 1 and a height of 2 put the box from y = 0 to 2, standing on the ground
        // top. The zone spans x - 0.5 to x + 0.5.
        go.transform.position = new Vector3(x, 1, 0);
        Level.Box(go, 1, 2, true);
        return go.AddComponent<T>();
    }

    public static GameObject VirtualCamera(string name, bool active = true)
    {
        var go = new GameObject(name);
        go.AddComponent<CinemachineVirtualCamera>();
        // Passing false gives an inactive camera, which a stage zone turns on later.
        go.SetActive(active);
        return go;
    }

    /// <summary>The crossfade: LevelLoader over an Animator whose Start and End triggers run the fade.</summary>
    public static Animator Crossfade()
    {
        var go = new GameObject("Crossfade");
        var animator = go.AddComponent<Animator>();
        go.AddComponent<LevelLoader>();
        return animator;
    }

    public static DialogueTrigger Talk()
    {
        // Two languages with two sentences each. The dialogue tests choose index 1 and expect the
        // second set, "Guia" and "Hola amigo".
        return new GameObject("History").AddComponent<DialogueTrigger>().Set(
            "dialogueEnglish", new Dialogue { name = "Guide", sentences = new[] { "Hello there", "Farewell" } },
            "dialogueSpanish", new Dialogue { name = "Guia", sentences = new[] { "Hola amigo", "Adios" } });
    }

    public static HistoryScript History(int history, int powerUp)
    {
        var go = new GameObject("History" + history);
        // The HUD is found by name, so Stage must have run first. Transform.Find is used for the
        // child because it also reaches inactive children.
        var time = GameObject.Find("HUD").transform.Find("TimeController").gameObject;
        return go.AddComponent<HistoryScript>().Set("_history", history, "_powerUp", powerUp, "timeController", time,
            "history", Level.Child(go, "Sign"), "gamePad", Level.Child(go, "GamePad"), "keyBoard", Level.Child(go, "KeyBoard"));
    }
}
