using System;
using UnityEngine;
using UnityEngine.InputSystem;

/// <summary>The helpers the builders and tests share: input, waiting, the player's bars, plain objects
/// and the stage most scenes start from.</summary>
public static class Kit
{
    public static void Tap(string key)
    {
        InputSystem.Press(key);
        Host.Step();
        InputSystem.Release(key);
    }

    public static void Hold(string key, float seconds) { InputSystem.Press(key); Host.Run(seconds); InputSystem.Release(key); }

    /// <summary>Steps until cond holds, for at most seconds; returns whether it held.</summary>
    public static bool Until(Func<bool> cond, float seconds)
    {
        for (float t = 0; t < seconds; t += Host.FrameTime)
        {
            if (cond()) return true;
            Host.Step();
        }
        return cond();
    }

    public static float Health(this GameObject player) => player.GetComponent<PlayerHealth>().Get<float>("_health");
    public static float Energy(this GameObject player) => player.GetComponent<EnergyBar>().Get<float>("energy");
    public static float Mana(this GameObject player) => player.GetComponent<ManaBar>().Get<float>("mana");
    public static bool InState(this GameObject go, string state) => go.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName(state);

    public static LayerMask Mask(int layer) => 1 << layer;

    /// <summary>How far go moves left over the next seconds.</summary>
    public static float WalkedLeft(GameObject go, float seconds)
    {
        float x = go.transform.position.x;
        Host.Run(seconds);
        return x - go.transform.position.x;
    }

    public static GameObject Obj(string name, float x, float y, GameObject parent = null, string tag = "Untagged")
    {
        var go = new GameObject(name) { tag = tag };
        if (parent != null) go.transform.SetParent(parent.transform, false);
        go.transform.position = new Vector3(x, y, 0);
        return go;
    }
    public static GameObject Off(string name, GameObject parent = null)
    {
        var go = Obj(name, 0, 0, parent);
        go.SetActive(false);
        return go;
    }

    /// <summary>Ground centred on groundX (top at y = 0), the player standing at playerX, game master,
    /// menus, camera and popups.</summary>
    public static GameObject Stage(float groundX, float groundWidth, float playerX)
    {
        Level.Layers();
        Level.Ground(groundX, -0.5f, groundWidth);
        var p = Level.Player(playerX, 0.5f);
        Level.GameMaster();
        Level.Pause();
        Level.MainCamera();
        Level.Assets();
        return p;
    }
}
