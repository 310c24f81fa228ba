using UnityEngine;

/// <summary>The player's test scene: Level's player on open ground, with what its scripts look up.</summary>
public static class PlayerWorld
{
    public const string Stick = "<Gamepad>/leftStick", Jump = "<Keyboard>/space", Attack = "<Keyboard>/j", Dash = "<Keyboard>/k",
        Shield = "<Keyboard>/l", Magic1 = "<Keyboard>/u", Magic2 = "<Keyboard>/i", Heal = "<Keyboard>/o", Souls = "<Keyboard>/r";

    /// <summary>Ground from x = -5 to 15 (top at y = 0), the player at x = 0, game master, menus, camera, popups.</summary>
    public static GameObject Build(System.Action extra = null)
    {
        Host.Reset();
        GameObject p = null;
        Host.Scene(() =>
        {
            p = Kit.Stage(5f, 20f, 0f);
            extra?.Invoke();
        });
        Host.Step(5);
        return p;
    }

    /// <summary>A pooled enemy's hurt box (EnemyHealth, 100 health).</summary>
    public static GameObject Dummy(float x, float width = 0.2f)
    {
        var go = new GameObject("Dummy") { tag = "Enemy", layer = Level.EnemyLayer };
        go.transform.position = new Vector3(x, 0.5f, 0);
        go.AddComponent<BoxCollider2D>().Set("isTrigger", true, "size", new Vector2(width, 1f));
        go.AddComponent<SpriteRenderer>();
        go.AddComponent<EnemyHealth>().totalHealth = 100f;
        return go;
    }

    public static float Hp(this GameObject enemy) => enemy.GetComponent<EnemyHealth>().Get<float>("health");

    /// <summary>A trigger pickup with its sound, sprite and every GameObject field (menu, effect) filled.</summary>
    public static T Pickup<T>(float x, params object[] fields) where T : MonoBehaviour
    {
        var go = new GameObject(typeof(T).Name);
        go.transform.position = new Vector3(x, 0.5f, 0);
        go.AddComponent<BoxCollider2D>().Set("isTrigger", true, "size", new Vector2(0.3f, 0.3f));
        go.AddComponent<SpriteRenderer>();
        go.AddComponent<AudioSource>();
        var c = go.AddComponent<T>().Set(fields);
        Fill(c, go);
        return c;
    }

    // Every GameObject field left empty gets an inactive child, every AudioClip one a clip.
    static void Fill(MonoBehaviour c, GameObject parent)
    {
        Level.Panels(c, parent);
        Level.Clips(c);
    }

    /// <summary>The skill-selection screen's icons.</summary>
    public static ActualSkill Skills()
    {
        var go = new GameObject("ActualSkill");
        var c = go.AddComponent<ActualSkill>();
        Fill(c, go);
        return c;
    }

    /// <summary>A silver chest (selector 1) holding a pickup that pops out.</summary>
    public static OpenChest Chest(float x)
    {
        var go = new GameObject("Chest") { tag = "ChestSilver" };
        go.transform.position = new Vector3(x, 0.5f, 0);
        go.AddComponent<BoxCollider2D>().Set("isTrigger", true, "size", new Vector2(1f, 1f));
        go.AddComponent<Animator>();
        go.AddComponent<AudioSource>();
        var item = Host.Prefab("ChestItem");
        item.AddComponent<Rigidbody2D>();
        var c = go.AddComponent<OpenChest>().Set("_selector", 1, "objectCatch", item, "point", Level.Child(go, "Point", 0, 0.5f));
        Fill(c, go);
        return c;
    }

    public static GameObject Soul(float x, int souls)
    {
        var go = Object.Instantiate(Level.Soul(true), new Vector3(x, 0.5f, 0), Quaternion.identity);
        go.GetComponent<SoulAbsorb>()._soulsExp = souls;
        return go;
    }

    /// <summary>An enemy arrow flying left at 3 units/s (20 damage, drains 15 energy from a guard).</summary>
    public static GameObject Arrow(float x)
    {
        var go = new GameObject("Arrow");
        go.transform.position = new Vector3(x, 0.5f, 0);
        go.AddComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Kinematic;
        go.AddComponent<BoxCollider2D>().Set("isTrigger", true, "size", new Vector2(0.3f, 0.1f));
        go.AddComponent<AudioSource>();
        go.AddComponent<ArrowEnemie>().Set("damage", 20f, "speed", 3f, "knockBack", 2f, "direction", Vector2.left, "_takeEnergy", 15f);
        return go;
    }

    /// <summary>A breakable crate (BoxHealth), solid, tagged Box.</summary>
    public static GameObject Crate(float x, int hits)
    {
        var go = new GameObject("Crate") { tag = "Box" };
        go.transform.position = new Vector3(x, 0.5f, 0);
        go.AddComponent<BoxCollider2D>().size = new Vector2(0.4f, 1f);
        go.AddComponent<SpriteRenderer>();
        go.AddComponent<AudioSource>();
        go.AddComponent<Animator>();
        go.AddComponent<BoxHealth>().healthBox = hits;
        return go;
    }

    /// <summary>The level's first bonfire (CheckInitial) with the spawner it re-enables.</summary>
    public static CheckInitial FirstBonfire(float x)
    {
        var go = new GameObject("FirstBonfire");
        go.transform.position = new Vector3(x, 0.5f, 0);
        go.AddComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Static;
        go.AddComponent<BoxCollider2D>().isTrigger = true;
        go.AddComponent<AudioSource>();
        var vcam = Level.Inactive(go, "BonfireCamera");
        vcam.AddComponent<Cinemachine.CinemachineVirtualCamera>();
        var c = go.AddComponent<CheckInitial>();
        c.virtualCamera = vcam;
        Fill(c, go);
        var spawner = new GameObject("Spawner");
        spawner.transform.position = go.transform.position;
        spawner.AddComponent<BoxCollider2D>().Set("isTrigger", true, "size", new Vector2(2f, 1f));
        spawner.AddComponent<Spwan>().spawnPoint = spawner.transform;
        return c;
    }
}
