/*
 * Extension helpers build level pieces as chains on a GameObject. Obj creates it, Box adds a
 * collider, Body a Rigidbody2D, Solid puts it on the ground layer, and With adds a component set
 * up from name-value pairs. The builders wire related parts together: detectors are made as child
 * objects, menus and lights come from Off as inactive objects, and a button is linked back to its
 * elevator. Depending on what a test needs next, a builder returns either the root object or its
 * main component.
 */
using Cinemachine;
using UnityEngine;
using static Kit;

// Level objects (traps, lifts, portals, spawners, level end) built as their prefabs would hold them.
static class LevelKit
{
    /// <summary>
    /// Returning the collider's GameObject rather than the collider keeps the chain going.
    /// </summary>
    public static GameObject Box(this GameObject go, float w, float h, bool trigger = true) => Level.Box(go, w, h, trigger).gameObject;
    public static GameObject Body(this GameObject go, RigidbodyType2D type = RigidbodyType2D.Kinematic, float gravity = 1)
    {
        var rb = go.AddComponent<Rigidbody2D>();
        rb.bodyType = type;
        rb.gravityScale = gravity;
        return go;
    }
    public static GameObject With<T>(this GameObject go, params object[] fields) where T : Component
    {
        go.AddComponent<T>().Set(fields);
        return go;
    }
    public static GameObject Sound(this GameObject go) => go.With<AudioSource>();
    public static GameObject Solid(this GameObject go) { go.layer = Level.GroundLayer; return go; }
    /// <summary>
    /// The controller is returned rather than the object so callers can add states and transitions
    /// to it.
    /// </summary>
    public static AnimatorController Controller(this GameObject go)
    {
        var ac = new AnimatorController();
        go.AddComponent<Animator>().runtimeAnimatorController = ac;
        return ac;
    }

    // L1 traps
    public static GameObject Trap<T>(float x, float y, float w, float h, params object[] fields) where T : MonoBehaviour
        => Obj(typeof(T).Name, x, y).Box(w, h).Sound().With<Animator>().With<SpriteRenderer>().With<T>(fields);
    public static Guillotine Guillotine(float x, float y, bool mimik = false)
    {
        var g = Obj("Guillotine", x, y).Box(0.6f, 2).Sound().With<Animator>()
            .With<Guillotine>("attackDamage", 20, "timeOpen", 1, "knockBack", 2, "_takeEnergy", 30);
        // The detector is a 2 by 2 child trigger centred on the 0.6 by 2 blade.
        var d = Obj("Detector", x, y, g).Box(2, 2);
        // The mimic variant also gets an inactive OpenMenu object under the guillotine.
        if (mimik) d.With<MimikDetector>("timeDetector", 1, "openMenu", Off("OpenMenu", g));
        else d.With<DetectorPlayer>("timeDetector", 1);
        return g.GetComponent<Guillotine>();
    }
    public static GameObject Boulder(float x, float y, float speed)
    {
        var b = Obj("Boulder", x, y).Body().Box(0.8f, 0.8f).Sound().With<Animator>().With<SpriteRenderer>()
            .With<Boulder>("damage", 25, "_takeEnergy", 20);
        // The velocity is set after the body exists. As a kinematic body it ignores gravity and
        // keeps this speed.
        b.GetComponent<Rigidbody2D>().velocity = new Vector2(speed, 0);
        return b;
    }
    public static GameObject CeilingSpike(float x, float y, float detectorDepth)
    {
        // A dynamic body with zero gravity hangs in place, and its solid box is what lands on the
        // player.
        var s = Obj("SpikesCieling", x, y).Body(RigidbodyType2D.Dynamic, 0).Box(0.3f, 0.4f, false).Sound()
            .With<SpikesCieling>("damage", 15, "knockBack", 2, "_takeEnergy", 30, "_destroyTime", 1);
        // The detector is centred half its depth below the spike, so it spans from y down to y -
        // detectorDepth. For y = 3 and a depth of 2 it covers 1 to 3.
        Obj("Detection", x, y - detectorDepth / 2, s).Box(1, detectorDepth).With<DetectionSpikes>();
        return s;
    }

    // L2 lifts, switches, bridge, platforms
    public static Elevator Elevator(float x, float y, float distance, GameObject button = null)
    {
        // On the ground layer the 2-unit-wide lift can be stood on. TopPoint starts at the lift's
        // own position, and its menus start inactive.
        var e = Obj("Elevator", x, y).Solid().Body().Box(2, 0.2f, false).Sound().With<Elevator>("distance", distance,
            "topPoint", Obj("TopPoint", x, y), "elevatorMenuUp", Off("MenuUp"), "elevatorMenuDown", Off("MenuDown"), "button", button);
        // This trigger sits half a unit above the lift, where a rider's body would be.
        Obj("Detector", x, y + 0.5f, e).Box(1.6f, 1);
        // The button is linked back to the lift, so the two refer to each other.
        if (button != null) button.GetComponent<ButtonElevator>().elevator = e;
        return e.GetComponent<Elevator>();
    }
    public static ButtonOn ButtonOn(float x, float y, int power, GameObject target)
        => Obj("ButtonOn", x, y).Box(1, 1).Sound().With<SpriteRenderer>().With<ButtonOn>("_power", power, "elevator", target,
            "onButton", Off("On"), "onMenu", Off("OnMenu"), "offMenu", Off("OffMenu")).GetComponent<ButtonOn>();
    public static GameObject ButtonElevator(float x, float y)
        => Obj("ButtonElevator", x, y).Box(1, 1).With<SpriteRenderer>()
            .With<ButtonElevator>("onButton", Off("On"), "upMenu", Off("UpMenu"), "downMenu", Off("DownMenu"));
    /// <summary>
    /// The bridge holds a downward direction, a speed of 2 and a point at pointY.
    /// </summary>
    public static FallenBridge Bridge(float x, float y, float pointY)
        => Obj("Bridge", x, y).Solid().Body().Box(3, 0.3f, false)
            .With<FallenBridge>("point", Obj("Point", x, pointY).transform, "_direction", Vector2.down, "_speed", 2).GetComponent<FallenBridge>();
    public static GameObject Platform<T>(float x, float y, params object[] fields) where T : MonoBehaviour
        => Obj(typeof(T).Name, x, y).Solid().Body().Box(2, 0.3f, false).With<T>(fields);

    // L3 portal and code door
    public static LevelLoader Crossfade()
    {
        var go = Obj("Crossfade", 0, 0);
        var ac = go.Controller();
        var idle = ac.AddState("Idle");
        var fadeOut = ac.AddState("FadeOut");
        var fadeIn = ac.AddState("FadeIn");
        // Any-state transitions let the Start and End triggers reach FadeOut and FadeIn from
        // whatever state is current.
        ac.AddAnyStateTransition(fadeOut, AnimatorCondition.Trigger("Start"));
        ac.AddAnyStateTransition(fadeIn, AnimatorCondition.Trigger("End"));
        return go.With<LevelLoader>().GetComponent<LevelLoader>();
    }
    public static CinemachineVirtualCamera VCam(string name, int priority)
    {
        var cam = Obj(name, 0, 0).AddComponent<CinemachineVirtualCamera>();
        cam.Priority = priority;
        return cam;
    }
    /// <summary>
    /// The crossfade is passed in as its LevelLoader but stored as its GameObject, and the menu and
    /// glow start inactive.
    /// </summary>
    public static PortalTeleporter Portal(float x, float y, int power, Transform receiver, LevelLoader crossfade, GameObject camEnter, GameObject camExit)
        => Obj("Portal", x, y).Box(1, 2).Sound().With<PortalTeleporter>("_power", power, "receiver", receiver, "crossfade", crossfade.gameObject,
            "cameraEnter", camEnter, "cameraExit", camExit, "teleporterMenu", Off("Menu"), "glowEffect", Off("Glow"),
            "_timeFadeIn", 0.5f, "_timeFadeOut", 0.5f).GetComponent<PortalTeleporter>();
    /// <summary>
    /// keys must hold at least four values, and only the first four are used.
    /// </summary>
    public static SafePortalSystem SafeDoor(float x, float y, params int[] keys)
        => Obj("SafeDoor", x, y).Box(0.5f, 3, false).Sound().With<SafePortalSystem>("_key1", keys[0], "_key2", keys[1], "_key3", keys[2], "_key4", keys[3],
            "background", Obj("Background", x, y).With<SpriteRenderer>(), "lightLeft", Off("LightLeft"), "lightRight", Off("LightRight"))
            .GetComponent<SafePortalSystem>();
    /// <summary>
    /// The pad's name carries its selector, so several pads stay distinct in the scene.
    /// </summary>
    public static GameObject Pad(float x, float y, int selector) => Obj("Pad" + selector, x, y).Box(0.8f, 1.5f).With<SafePortalKey>("_selector", selector);

    // L5 spawners
    public static GameObject Enemy(string name = "Enemy") => Level.Blank(name).Box(0.5f, 0.5f).Body(RigidbodyType2D.Kinematic).With<SpriteRenderer>();
    /// <summary>
    /// The spawn point is created as a child of the spawner.
    /// </summary>
    public static Transform Point(GameObject parent, float x, float y) => Obj("SpawnPoint", x, y, parent).transform;
}
