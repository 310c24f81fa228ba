// Stand-in for Unity's UI and package types the scripts touch: uGUI Text and Button, the
// EventSystem, UnityAction, PlayableDirector, TextMeshPro, Cinemachine virtual cameras and the
// SceneManager. They record state only; scene loads go through the Host.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
}

namespace UnityEngine.UI
{
    public class Text : Behaviour { public string text { get; set; } = ""; }
    public class Button : Behaviour { }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : Behaviour
    {
        /// <summary>The first enabled EventSystem on an active object.</summary>
        public static EventSystem current => Host.FindObjects(typeof(EventSystem)).Cast<EventSystem>().FirstOrDefault(e => e.enabled);
        public GameObject currentSelectedGameObject { get; private set; }
        public void SetSelectedGameObject(GameObject selected) => currentSelectedGameObject = selected;
    }
}

namespace UnityEngine.Playables
{
    public class PlayableDirector : Behaviour { }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
        public int buildIndex { get; internal set; }
    }
    public static class SceneManager
    {
        /// <summary>The load happens at the end of the frame (Host).</summary>
        public static void LoadScene(string sceneName) => Host.RequestScene(sceneName);
        public static void LoadScene(int sceneBuildIndex) => Host.RequestScene(sceneBuildIndex);
        public static Scene GetActiveScene() => new Scene { name = Host.ActiveScene, buildIndex = Host.SceneIndex(Host.ActiveScene) };
    }
}

namespace TMPro
{
    using UnityEngine;
    public class TMP_Text : Behaviour
    {
        public string text { get; set; } = "";
        public Color color { get; set; } = Color.white;
        public float fontSize { get; set; } = 36f;
        public void SetText(string sourceText) => text = sourceText;
    }
    public class TextMeshPro : TMP_Text { public int sortingOrder { get; set; } }
    public class TextMeshProUGUI : TMP_Text { }
}

namespace Cinemachine
{
    using UnityEngine;
    public class CinemachineComponentBase : Object { internal CinemachineComponentBase Copy() => (CinemachineComponentBase)MemberwiseClone(); }
    public class CinemachineBasicMultiChannelPerlin : CinemachineComponentBase { public float m_AmplitudeGain = 1f; }

    public class CinemachineVirtualCamera : Behaviour
    {
        List<CinemachineComponentBase> stages = new List<CinemachineComponentBase>();
        public int Priority { get; set; } = 10;
        public T GetCinemachineComponent<T>() where T : CinemachineComponentBase => stages.OfType<T>().FirstOrDefault();
        /// <summary>Adds a pipeline stage (the host sets up the camera's noise this way).</summary>
        public T AddCinemachineComponent<T>() where T : CinemachineComponentBase, new()
        {
            var stage = new T();
            stages.Add(stage);
            return stage;
        }
        protected internal override void CopyInternal(Component source, Func<object, object> remap)
            => stages = stages.Select(s => s.Copy()).ToList();
    }
}
