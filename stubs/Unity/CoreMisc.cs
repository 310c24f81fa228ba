// Stand-in for Unity's small engine services: Time, Debug, Application, Resources, JsonUtility
// and LayerMask. Values are kept by the Host; nothing is Unity's code.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float fixedTime { get; internal set; }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float timeScale { get; set; } = 1f;
        public static float unscaledTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static int frameCount { get; internal set; }
        internal static void ResetAll()
        {
            time = deltaTime = fixedTime = unscaledTime = unscaledDeltaTime = 0f;
            fixedDeltaTime = 0.02f; timeScale = 1f; frameCount = 0;
        }
    }

    public static class Debug
    {
        /// <summary>When false, Log and LogWarning are not printed (errors always are).</summary>
        public static bool verbose = true;
        public static void Log(object message) { if (verbose) Console.WriteLine(message); }
        /// <summary>
        /// The context argument is ignored here; Unity's Log(message, context) also uses it to
        /// point at that object in the editor.
        /// </summary>
        public static void Log(object message, Object context) => Log(message);
        public static void LogWarning(object message) { if (verbose) Console.WriteLine("Warning: " + message); }
        /// <summary>
        /// Besides printing, the message (or null, when message is null) is added to Host.Errors so
        /// the host and tests can see it; Unity's LogError only logs.
        /// </summary>
        public static void LogError(object message) { Host.Errors.Add(message?.ToString()); Console.Error.WriteLine("Error: " + message); }
        public static void LogException(Exception exception) { Host.Errors.Add(exception.ToString()); Console.Error.WriteLine(exception); }
    }

    public static class Application
    {
        /// <summary>The folder named by the environment variable GAME_DATA_PATH, else one under the user's data.</summary>
        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("GAME_DATA_PATH");
                if (string.IsNullOrEmpty(path))
                    path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "Game");
                Directory.CreateDirectory(path);
                return path;
            }
        }
        /// <summary>
        /// Only sets Host.QuitRequested for the host loop to read; nothing stops here, unlike a
        /// Unity player, which quits.
        /// </summary>
        public static void Quit() => Host.QuitRequested = true;
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
        /// <summary>Host side: what Resources.Load returns for that name.</summary>
        public static void Register(string name, Object asset) => assets[name] = asset;
        /// <summary>
        /// Only names given to Register are found, for example after Register("Enemy", prefab),
        /// Load&lt;Enemy&gt;("Enemy") returns the prefab's Enemy component. Unity instead reads
        /// assets from Resources folders by path.
        /// </summary>
        public static T Load<T>(string path) where T : Object
        {
            if (!assets.TryGetValue(path, out var asset)) return null;
            if (asset is T t) return t;
            return asset is GameObject go ? go.GetComponent<T>() : null;
        }
        public static Object Load(string path) => Load<Object>(path);
        internal static void ResetAll() => assets.Clear();
    }

    /// <summary>Public and [SerializeField] fields, handed on to System.Text.Json field by field.</summary>
    public static class JsonUtility
    {
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };
        public static string ToJson(object obj) => ToJson(obj, false);
        public static string ToJson(object obj, bool prettyPrint)
        {
            if (obj == null) return "";
            var values = new Dictionary<string, object>();
            foreach (var f in Host.SerializedFields(obj.GetType())) values[f.Name] = f.GetValue(obj);
            return JsonSerializer.Serialize(values, new JsonSerializerOptions(options) { WriteIndented = prettyPrint });
        }
        public static T FromJson<T>(string json) => (T)FromJson(json, typeof(T));
        public static object FromJson(string json, Type type)
        {
            object obj = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(type);
            FromJsonOverwrite(json, obj);
            return obj;
        }
        public static void FromJsonOverwrite(string json, object objectToOverwrite)
        {
            using var doc = JsonDocument.Parse(json);
            foreach (var f in Host.SerializedFields(objectToOverwrite.GetType()))
                if (doc.RootElement.TryGetProperty(f.Name, out var value))
                    f.SetValue(objectToOverwrite, value.Deserialize(f.FieldType, options));
        }
    }

    public struct LayerMask
    {
        static readonly Dictionary<int, string> names = new Dictionary<int, string>();
        static LayerMask() => ResetAll();
        public int value;
        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int intVal) => new LayerMask { value = intVal };
        internal static void SetName(int layer, string name) => names[layer] = name;
        internal static void ResetAll()
        {
            names.Clear();
            names[0] = "Default"; names[1] = "TransparentFX"; names[2] = "Ignore Raycast"; names[4] = "Water"; names[5] = "UI";
        }
        public static int NameToLayer(string layerName)
        {
            foreach (var pair in names) if (pair.Value == layerName) return pair.Key;
            return -1;
        }
        public static string LayerToName(int layer) => names.TryGetValue(layer, out var n) ? n : "";
        public static int GetMask(params string[] layerNames)
        {
            int mask = 0;
            foreach (var n in layerNames) { int l = NameToLayer(n); if (l >= 0) mask |= 1 << l; }
            return mask;
        }
    }
}
