// Stand-in for Unity's Input System package (UnityEngine.InputSystem): actions with their
// bindings, action maps and the callback context. No device is read: the host presses, releases
// or moves a control path and every enabled action bound to it fires.
using System;
using System.Collections.Generic;

namespace UnityEngine.InputSystem
{
    public class InputAction
    {
        public struct CallbackContext
        {
            private readonly object _value;
            internal CallbackContext(InputAction action, object value) { this.action = action; _value = value; }
            public InputAction action { get; }
            /// <summary>A stick or composite gives a Vector2, a button a float (1 pressed, 0 released).</summary>
            public T ReadValue<T>() where T : struct => _value is T v ? v : default;
        }

        /// <summary>Adds the parts of a composite ("2DVector": Up, Down, Left, Right).</summary>
        public struct CompositeSyntax
        {
            private readonly InputAction _action;
            internal CompositeSyntax(InputAction action) { _action = action; }
            public CompositeSyntax With(string name, string binding)
            {
                Vector2 part = name == "Up" ? Vector2.up : name == "Down" ? Vector2.down : name == "Left" ? Vector2.left : Vector2.right;
                _action._bindings.Add((binding, part));
                return this;
            }
        }

        // Control path and, for a composite part, the direction it adds (zero for a plain binding).
        private readonly List<(string path, Vector2 part)> _bindings = new List<(string, Vector2)>();

        public InputAction(string name = null, string binding = null)
        {
            this.name = name;
            if (binding != null) AddBinding(binding);
        }

        public string name { get; }
        public bool enabled { get; private set; }
        public event Action<CallbackContext> performed, canceled;

        public void AddBinding(string path) => _bindings.Add((path, Vector2.zero));
        public CompositeSyntax AddCompositeBinding(string composite) => new CompositeSyntax(this);

        public void Enable()
        {
            if (enabled) return;
            enabled = true;
            InputSystem.live.Add(this);
        }

        public void Disable()
        {
            if (!enabled) return;
            enabled = false;
            InputSystem.live.Remove(this);
        }

        // Nonzero value: performed; zero: canceled. A composite part sends the sum of its held parts.
        internal void Fire(string path, object value)
        {
            foreach (var b in _bindings)
            {
                if (b.path != path) continue;
                if (b.part != Vector2.zero)
                {
                    Vector2 sum = Vector2.zero;
                    foreach (var p in _bindings)
                        if (p.part != Vector2.zero && InputSystem.held.Contains(p.path)) sum += p.part;
                    value = sum.normalized;
                }
                bool on = value is Vector2 v ? v != Vector2.zero : (float)value != 0f;
                (on ? performed : canceled)?.Invoke(new CallbackContext(this, value));
                return;
            }
        }
    }

    public class InputActionMap
    {
        private readonly List<InputAction> _actions = new List<InputAction>();

        public InputActionMap(string name = null) { this.name = name; }

        public string name { get; }

        public InputAction AddAction(string name, string binding = null)
        {
            var action = new InputAction(name, binding);
            _actions.Add(action);
            return action;
        }

        public void Enable() { foreach (var a in _actions) a.Enable(); }
        public void Disable() { foreach (var a in _actions) a.Disable(); }
    }

    /// <summary>Host side: drives control paths such as "&lt;Keyboard&gt;/space" or "&lt;Gamepad&gt;/leftStick".</summary>
    public static class InputSystem
    {
        internal static readonly List<InputAction> live = new List<InputAction>();
        internal static readonly HashSet<string> held = new HashSet<string>();

        public static void Press(string path) { held.Add(path); Send(path, 1f); }
        public static void Release(string path) { held.Remove(path); Send(path, 0f); }
        /// <summary>Vector2.zero cancels.</summary>
        public static void Move(string path, Vector2 value) => Send(path, value);

        /// <summary>Disables and forgets every action and releases every control.</summary>
        public static void ResetAll()
        {
            foreach (var a in live.ToArray()) a.Disable();
            held.Clear();
        }

        // A snapshot, since a callback may enable or disable actions; one disabled meanwhile is skipped.
        private static void Send(string path, object value)
        {
            foreach (var a in live.ToArray())
                if (a.enabled) a.Fire(path, value);
        }
    }
}
