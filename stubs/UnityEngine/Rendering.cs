// Stands in for Unity's rendering, sound, animation and IMGUI parts: plain objects that hold what the scripts set, no output.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Material : Object
    {
        public Color color = Color.white;
        public Material() { }
        public Material(Material source) { name = source.name; color = source.color; }
    }

    public class Sprite : Object { }
    public class Texture : Object { }
    public class Font : Object { }

    public class Renderer : Component
    {
        [SerializeField] Material m_Material;
        bool _ownMaterial;

        /// <summary>The first read gives this renderer its own copy, as Unity's does.</summary>
        public Material material
        {
            get
            {
                if (!_ownMaterial) { m_Material = m_Material == null ? new Material() : new Material(m_Material); _ownMaterial = true; }
                return m_Material;
            }
            set { m_Material = value; _ownMaterial = false; }
        }

        public Material sharedMaterial { get { return m_Material; } set { m_Material = value; } }

        /// <summary>A unit cube at the object's place and scale.</summary>
        public Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }
    }

    public class MeshRenderer : Renderer { }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class Collider : Component
    {
        public bool isTrigger;
    }

    public class BoxCollider : Collider { }

    public class ParticleSystem : Component
    {
        public void Play() { }
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        public float nearClipPlane = 0.3f, farClipPlane = 1000;
        public float aspect { get { return (float)Screen.width / Screen.height; } }

        /// <summary>The first enabled camera on an active object.</summary>
        public static Camera main { get { return Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled); } }

        /// <summary>Orthographic projection: the screen's centre is the camera's axis.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            float h = orthographicSize, w = h * aspect;
            return transform.position
                + transform.right * ((p.x / Screen.width - 0.5f) * 2 * w)
                + transform.up * ((p.y / Screen.height - 0.5f) * 2 * h)
                + transform.forward * p.z;
        }
    }

    public static class GeometryUtility
    {
        /// <summary>Left, right, bottom, top, near and far planes of an orthographic camera, normals inward.</summary>
        public static Plane[] CalculateFrustumPlanes(Camera cam)
        {
            Transform t = cam.transform;
            Vector3 p = t.position, r = t.right, u = t.up, f = t.forward;
            float h = cam.orthographicSize, w = h * cam.aspect;
            return new[]
            {
                new Plane(r, p - r * w), new Plane(-r, p + r * w),
                new Plane(u, p - u * h), new Plane(-u, p + u * h),
                new Plane(f, p + f * cam.nearClipPlane), new Plane(-f, p + f * cam.farClipPlane)
            };
        }

        /// <summary>True unless the box lies wholly behind one of the planes.</summary>
        public static bool TestPlanesAABB(Plane[] planes, Bounds b)
        {
            foreach (var pl in planes)
            {
                Vector3 n = pl.normal, e = b.extents;
                float reach = Mathf.Abs(n.x) * e.x + Mathf.Abs(n.y) * e.y + Mathf.Abs(n.z) * e.z;
                if (pl.GetDistanceToPoint(b.center) + reach < 0) return false;
            }
            return true;
        }
    }

    /// <summary>A clip with a length and no samples.</summary>
    public class AudioClip : Object
    {
        public float length;
        public AudioClip(string name, float length) { this.name = name; this.length = length; }
    }

    /// <summary>Holds what is set; nothing sounds.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float pitch = 1, volume = 1;
        public void Play() { }
        public void PlayOneShot(AudioClip c) { }
        public void Stop() { }
    }

    public class AnimationEvent
    {
        public float time;
        public string functionName;
    }

    /// <summary>A clip's length and the events it calls; no curves.</summary>
    public class AnimationClip : Object
    {
        public float length;
        public List<AnimationEvent> events = new List<AnimationEvent>();
        public void AddEvent(AnimationEvent e) { events.Add(e); }
    }

    /// <summary>Plays states by name; a state with a clip calls the clip's events by name on this object as its time passes them.</summary>
    public class Animator : Behaviour
    {
        public List<AnimationClip> clips = new List<AnimationClip>();
        string _state = "";
        float _time;
        int _version;
        bool _stopped;

        public string currentState { get { return _state; } }

        public void Play(string state)
        {
            _state = state;
            _time = 0;
            _stopped = false;
            _version++;
        }

        public void StopPlayback() { _stopped = true; }

        internal void Tick(float dt)
        {
            if (_stopped) return;
            AnimationClip clip = clips.FirstOrDefault(c => c.name == _state);
            if (clip == null) return;
            float prev = _time;
            _time += dt;
            int version = _version;
            foreach (var e in clip.events.OrderBy(e => e.time).ToArray())
            {
                if (e.time > prev && e.time <= _time) gameObject.SendMessage(e.functionName);
                if (version != _version || !isActiveAndEnabled) return;
            }
        }
    }

    public class GUIStyleState
    {
        public Color textColor;
    }

    public class GUIStyle
    {
        public int fontSize;
        public Font font;
        public GUIStyleState normal = new GUIStyleState(), hover = new GUIStyleState();
        public GUIStyle() { }
        public GUIStyle(GUIStyle other) { fontSize = other.fontSize; font = other.font; }
    }

    public class GUISkin
    {
        public GUIStyle button = new GUIStyle();
    }

    public static class GUI
    {
        public static GUISkin skin = new GUISkin();
        /// <summary>The label of the button that the host's press lands on in this frame's OnGUI pass.</summary>
        public static string pressed;

        public static bool Button(Rect position, string text, GUIStyle style) { return text == pressed; }
    }
}
