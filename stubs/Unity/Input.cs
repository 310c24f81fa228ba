// Stand-in for Unity's legacy input manager (UnityEngine.Input and KeyCode): keys and axes read
// back what the host sets.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode { B, G, R, Y }

    public static class Input
    {
        // Frame in which each held key goes down.
        private static readonly Dictionary<KeyCode, int> _downFrame = new Dictionary<KeyCode, int>();
        private static readonly Dictionary<string, float> _axes = new Dictionary<string, float>();

        public static bool GetKeyDown(KeyCode key) => _downFrame.TryGetValue(key, out int f) && f == Time.frameCount;
        /// <summary>0 for an axis the host never set.</summary>
        public static float GetAxis(string axisName) => _axes.TryGetValue(axisName, out float v) ? v : 0f;

        /// <summary>Host: press or release a key between frames; GetKeyDown is true in the next frame
        /// only (Time.frameCount goes up at the start of each frame, as in Unity).</summary>
        public static void SetKey(KeyCode key, bool down)
        {
            if (!down) _downFrame.Remove(key);
            else if (!_downFrame.ContainsKey(key)) _downFrame[key] = Time.frameCount + 1;
        }

        public static void SetAxis(string axisName, float value) => _axes[axisName] = value;

        public static void ResetAll()
        {
            _downFrame.Clear();
            _axes.Clear();
        }
    }
}
