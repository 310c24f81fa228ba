/*
 * Plays the example level from start to finish. It resets the host, registers and loads Level1,
 * then drives the player by pressing, releasing and moving InputSystem control paths while
 * advancing frames with Host.Step and Host.Run. player and skeleton are looked up once, after the
 * first frame, and every later phase reads them. Each of the five phases ends in Print, which
 * reads health, energy, mana and skeleton fields back by name. The run ends by listing the errors
 * the host collected.
 */
using UnityEngine;
using UnityEngine.InputSystem;

/// <summary>
/// The start: loads the example level and plays it through the PlayerControl bindings (gamepad
/// stick, keyboard keys), printing one line per step read back from the objects.
/// </summary>
public static class Program
{
    const string Stick = "<Gamepad>/leftStick", Jump = "<Keyboard>/space", Attack = "<Keyboard>/j",
        Tackle = "<Keyboard>/k", Start = "<Keyboard>/escape";
    static Player player;
    static SkeletonHealth skeleton;

    public static void Main()
    {
        Host.Reset();
        Host.RegisterScene("Level1", Level.Build);
        Host.LoadScene("Level1");
        Host.Step();
        player = Object.FindObjectOfType<Player>();
        skeleton = Object.FindObjectOfType<SkeletonHealth>();
        Print("0 start");

        // 1. Walk right and jump.
        float peak = 0f;
        InputSystem.Move(Stick, Vector2.right);
        Host.Run(0.5f);
        Tap(Jump);
        // Samples the height after each of 50 frames, so peak is the highest of those 50 readings.
        for (int i = 0; i < 50; i++) { Host.Step(); peak = Mathf.Max(peak, player.transform.position.y); }
        InputSystem.Move(Stick, Vector2.zero);
        Host.Run(0.3f);
        Print($"1 walk, jump (peak y {peak:0.00})");

        // 2. Close in, tackle once, then attack until the skeleton dies.
        InputSystem.Move(Stick, Vector2.right);
        // Stops once the gap is under 1.2 units, or after 5 seconds if it never closes.
        Until(() => skeleton.transform.position.x - player.transform.position.x < 1.2f, 5f);
        InputSystem.Move(Stick, Vector2.zero);
        Tap(Tackle);
        Host.Run(0.6f);
        // At most 20 swings of 0.7 s each, about 14 s in all; it stops as soon as _health is 0 or
        // less.
        for (int i = 0; i < 20 && skeleton.Get<float>("_health") > 0; i++) { Tap(Attack); Host.Run(0.7f); }
        Host.Run(0.2f);
        Print("2 attack");

        // 3. Once the body is gone, pick up its soul; close the first-catch dialogue with its next button.
        Host.Run(2f);
        InputSystem.Move(Stick, Vector2.right);
        var souls = player.GetComponent<CatchSouls>();
        Until(() => souls._soulCatch > 0, 4f);
        InputSystem.Move(Stick, Vector2.zero);
        Host.Run(0.2f);
        Object.FindObjectOfType<DialogueManager>().DisplayNextSentence();
        Print("3 soul");

        // 4. Rest at the bonfire: up inside it.
        InputSystem.Move(Stick, Vector2.right);
        Until(() => player.transform.position.x > 7.8f, 6f);
        InputSystem.Move(Stick, Vector2.up);
        Host.Run(0.2f);
        InputSystem.Move(Stick, Vector2.zero);
        Host.Run(1.2f);
        Print("4 bonfire");

        // 5. Step away from the bonfire, pause, then resume.
        InputSystem.Move(Stick, Vector2.left);
        Host.Run(0.6f);
        InputSystem.Move(Stick, Vector2.zero);
        Host.Run(0.2f);
        Tap(Start);
        // Read one frame after the press, while the game should still be paused.
        bool paused = PauseGame.gameIsPause && !player.enabled;
        Host.Run(0.5f);
        Tap(Start);
        Host.Run(0.2f);
        Print($"5 paused {paused}, resumed {!PauseGame.gameIsPause && player.enabled}");

        System.Console.WriteLine($"errors: {Host.Errors.Count}");
        // Only the first line of each error is shown.
        foreach (var e in Host.Errors) System.Console.WriteLine("  " + e.Split('\n')[0]);
    }

    /// <summary>
    /// Holds the key for exactly one frame; the release sends 0, which cancels every action bound
    /// to it.
    /// </summary>
    static void Tap(string key)
    {
        InputSystem.Press(key);
        Host.Step();
        InputSystem.Release(key);
    }

    static void Until(System.Func<bool> done, float seconds)
    {
        // The condition is checked before each frame, so this returns at once if it already holds;
        // otherwise it runs until the condition holds or the frames add up to seconds.
        for (float t = 0; t < seconds && !done(); t += Host.FrameTime) Host.Step();
    }

    static void Print(string step)
    {
        Vector3 pos = player.transform.position;
        // Prints "skeleton gone" once skeleton compares equal to null.
        string enemy = skeleton != null
            ? $"skeleton {skeleton.Get<float>("_health"):0} {State(skeleton.GetComponent<Animator>(), "Start", "Walk", "Attack", "Hurt", "Death")}"
            : "skeleton gone";
        System.Console.WriteLine($"{step,-26} pos ({pos.x:0.00}, {pos.y:0.00})  health {player.GetComponent<PlayerHealth>().Get<float>("_health"):0}"
            + $"  energy {player.GetComponent<EnergyBar>().Get<float>("energy"):0}  mana {player.GetComponent<ManaBar>().Get<float>("mana"):0}"
            + $"  souls {player.GetComponent<CatchSouls>()._soulCatch}  {enemy}");
    }

    static string State(Animator animator, params string[] names)
    {
        var info = animator.GetCurrentAnimatorStateInfo(0);
        // Returns the first listed name matching layer 0's current state, or "?" if none match.
        foreach (var n in names) if (info.IsName(n)) return n;
        return "?";
    }
}
