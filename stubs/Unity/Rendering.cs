// Stand-in for Unity's rendering types: Renderer, SpriteRenderer, Sprite, Texture2D, Camera and
// RectTransform. Nothing is drawn; they keep the state the scripts set, and Renderer sends
// OnBecameVisible / OnBecameInvisible against the main camera's orthographic view.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Renderer : Component
    {
        static readonly List<Renderer> all = new List<Renderer>();
        bool visible;
        public bool enabled { get; set; } = true;
        public bool isVisible => visible;

        /// <summary>Size in local units before the transform's scale (1 x 1 when unknown).</summary>
        internal virtual Vector2 LocalSize => Vector2.one;

        protected internal override void OnAddedInternal() { visible = false; all.Add(this); }
        protected internal override void OnDestroyInternal() => all.Remove(this);
        internal static void ResetAll() => all.Clear();

        /// <summary>Called by the Host once a frame, after LateUpdate.</summary>
        internal static void UpdateVisibility()
        {
            Camera cam = Camera.main;
            foreach (var r in all.ToArray())
            {
                if (r.destroyed) continue;
                bool active = r.gameObject.activeInHierarchy;
                bool now = active && r.enabled && cam != null && r.InView(cam);
                if (now == r.visible) continue;
                r.visible = now;
                if (active) Host.Deliver(r.gameObject, now ? "OnBecameVisible" : "OnBecameInvisible", null, false);
            }
        }

        bool InView(Camera cam)
        {
            Vector3 c = cam.transform.position, p = transform.position, s = transform.lossyScale;
            float halfH = cam.orthographicSize, halfW = halfH * cam.aspect;
            return Mathf.Abs(p.x - c.x) <= halfW + Mathf.Abs(s.x) * LocalSize.x / 2f
                && Mathf.Abs(p.y - c.y) <= halfH + Mathf.Abs(s.y) * LocalSize.y / 2f;
        }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
        internal override Vector2 LocalSize => sprite?.texture != null
            ? new Vector2(sprite.texture.width / sprite.pixelsPerUnit, sprite.texture.height / sprite.pixelsPerUnit) : Vector2.one;
    }

    public sealed class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public float pixelsPerUnit { get; private set; } = 100f;
        /// <summary>Host-side: a sprite covering the whole texture.</summary>
        public static Sprite Create(Texture2D texture, float pixelsPerUnit = 100f) => new Sprite { texture = texture, pixelsPerUnit = pixelsPerUnit };
    }

    public class Texture2D : Object
    {
        public int width { get; }
        public int height { get; }
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    public class Camera : Behaviour
    {
        public float orthographicSize { get; set; } = 5f;
        public float aspect { get; set; } = 16f / 9f;
        /// <summary>The first enabled camera on an active object tagged "MainCamera".</summary>
        public static Camera main => Host.FindObjects(typeof(Camera)).Cast<Camera>().FirstOrDefault(c => c.enabled && c.CompareTag("MainCamera"));
    }

    /// <summary>Only the UI size the scripts set; kept apart from the object's Transform.</summary>
    public sealed class RectTransform : Component
    {
        public Vector2 sizeDelta { get; set; }
    }
}
