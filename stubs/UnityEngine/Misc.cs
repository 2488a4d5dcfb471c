// Stand-in for the rest of Unity 5's UnityEngine that src/ uses: Debug, Application, Screen, Input, KeyCode,
// PlayerPrefs, Resources and the asset types, audio, Animator, ParticleSystem, renderers, Camera, Canvas, TextMesh,
// Gizmos, LayerMask, FontStyle and TextAnchor. Nothing is drawn or heard: components hold the values set on them.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public sealed class Debug
    {
        /// <summary>
        /// Unity sends this to its console and log file with a stack trace; here the text alone
        /// goes to standard output, which Player.Execute captures for each command.
        /// </summary>
        public static void Log(object message) { Console.Out.WriteLine(message == null ? "Null" : message.ToString()); }
    }

    public sealed class Application
    {
        // The output folder, so editor-style writes (XmlHelper) land there and never in src/.
        public static string dataPath
        {
            get { return AppContext.BaseDirectory.Replace('\\', '/').TrimEnd('/'); }
        }

        /// <summary>
        /// Fixed at true; in Unity it is false in the editor outside play mode.
        /// </summary>
        public static bool isPlaying { get { return true; } }
    }

    public sealed class Screen
    {
        /// <summary>
        /// Fixed at 960 by 600; Unity reports the real window or screen size, which can change at
        /// run time.
        /// </summary>
        public static int width { get { return 960; } }
        public static int height { get { return 600; } }
    }

    public enum KeyCode
    {
        Tab = 9,
        Return = 13,
        F2 = 283,
    }

    public sealed class Input
    {
        static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();

        public static bool GetKeyDown(KeyCode key) { return pressed.Contains(key); }

        public static Vector3 mousePosition { get; internal set; }

        // The player's `key` command: the key is down during the next frame.
        internal static void Press(KeyCode key) { pressed.Add(key); }

        // Called by the core after each frame.
        internal static void EndFrame() { pressed.Clear(); }
    }

    // A plain key=value file (invariant culture), PlayerPrefs.txt in UNITY_PLAYERPREFS_DIR or the output folder.
    public sealed class PlayerPrefs
    {
        static SortedDictionary<string, string> values;
        static string loadedFrom;

        static string FilePath
        {
            get
            {
                string dir = Environment.GetEnvironmentVariable("UNITY_PLAYERPREFS_DIR");
                return Path.Combine(string.IsNullOrEmpty(dir) ? AppContext.BaseDirectory : dir, "PlayerPrefs.txt");
            }
        }

        static SortedDictionary<string, string> Values
        {
            get
            {
                string file = FilePath;
                if (values == null || file != loadedFrom)
                {
                    loadedFrom = file;
                    values = new SortedDictionary<string, string>(StringComparer.Ordinal);
                    if (File.Exists(file))
                        foreach (string line in File.ReadAllLines(file))
                        {
                            int eq = line.IndexOf('=');
                            if (eq > 0) values[line.Substring(0, eq)] = line.Substring(eq + 1);
                        }
                }
                return values;
            }
        }

        public static float GetFloat(string key)
        {
            string s;
            float f;
            return Values.TryGetValue(key, out s) && float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out f) ? f : 0f;
        }

        /// <summary>
        /// Values stay in memory until Save; Unity also writes its prefs when the application
        /// quits, but nothing here does, and a changed UNITY_PLAYERPREFS_DIR drops unsaved values.
        /// </summary>
        public static void SetFloat(string key, float value) { Values[key] = value.ToString("R", CultureInfo.InvariantCulture); }

        public static void Save()
        {
            var v = Values;
            Directory.CreateDirectory(Path.GetDirectoryName(loadedFrom));
            File.WriteAllLines(loadedFrom, v.Select(p => p.Key + "=" + p.Value));
        }
    }

    // Loads from the output's Resources/ folder; the path has no extension, as in Unity.
    public sealed class Resources
    {
        static readonly string[] textExtensions = { ".txt", ".xml", ".json", ".csv", ".html", ".htm", ".bytes", ".yaml", ".fnt" };
        static readonly string[] imageExtensions = { ".png", ".jpg", ".jpeg", ".psd", ".tga", ".bmp", ".gif", ".tif", ".tiff" };

        public static Object Load(string path, Type systemTypeInstance)
        {
            string root = Path.Combine(AppContext.BaseDirectory, "Resources");
            string dir = Path.Combine(root, Path.GetDirectoryName(path) ?? "");
            string name = Path.GetFileName(path);
            if (!Directory.Exists(dir)) return null;
            foreach (string file in Directory.GetFiles(dir).OrderBy(f => f, StringComparer.Ordinal))
            {
                if (Path.GetFileNameWithoutExtension(file) != name) continue;
                string ext = Path.GetExtension(file).ToLowerInvariant();
                Object asset = null;
                if (textExtensions.Contains(ext))
                    asset = new TextAsset(File.ReadAllText(file));
                else if (imageExtensions.Contains(ext))
                    asset = systemTypeInstance == typeof(Sprite) ? (Object)new Sprite() : new Texture2D();
                if (asset != null && systemTypeInstance.IsInstanceOfType(asset))
                {
                    asset.name = name;
                    return asset;
                }
            }
            return null;
        }
    }

    public class TextAsset : Object
    {
        readonly string _text;

        public TextAsset() : this("") { }
        public TextAsset(string text) { _text = text ?? ""; }

        public string text { get { return _text; } }
    }

    public sealed class Sprite : Object { }

    public class Texture : Object { }

    public sealed class Texture2D : Texture { }

    public class Material : Object
    {
        public Color color { get; set; }

        public Material() { color = Color.white; }

        internal Material(Material source) { name = source.name + " (Instance)"; color = source.color; }
    }

    public sealed class AudioClip : Object { }

    public sealed class AnimationClip : Object
    {
        public float length { get; set; }
    }

    public class RuntimeAnimatorController : Object
    {
        readonly AnimationClip[] _clips;

        public RuntimeAnimatorController() : this(new AnimationClip[0]) { }
        public RuntimeAnimatorController(AnimationClip[] clips) { _clips = clips ?? new AnimationClip[0]; }

        public AnimationClip[] animationClips { get { return (AnimationClip[])_clips.Clone(); } }
    }

    public sealed class Animator : Behaviour
    {
        internal readonly Dictionary<string, int> integers = new Dictionary<string, int>();

        public RuntimeAnimatorController runtimeAnimatorController { get; set; }

        public void SetInteger(string name, int value) { integers[name] = value; }
    }

    public sealed class AudioSource : Behaviour
    {
        [SerializeField] AudioClip m_audioClip; // a scene gives each source its clip

        public AudioClip clip { get { return m_audioClip; } set { m_audioClip = value; } }
        public bool mute { get; set; }
        public float pitch { get; set; }
        public float volume { get; set; }
        /// <summary>
        /// Nothing plays, so once Play or PlayOneShot sets this it stays true until Stop, whereas
        /// Unity turns it false when the clip ends.
        /// </summary>
        public bool isPlaying { get; private set; }

        public AudioSource() { pitch = 1; volume = 1; }

        // As in Unity, a source without a clip, or disabled, does not start.
        public void Play() { isPlaying = clip != null && isActiveAndEnabled; }

        public void Stop() { isPlaying = false; }

        public void PlayOneShot(AudioClip clip)
        {
            if (clip == null) Debug.Log("PlayOneShot was called with a null AudioClip.");
            else isPlaying = isActiveAndEnabled;
        }
    }

    public sealed class AudioListener : Behaviour
    {
        public static float volume { get; set; } = 1f;
    }

    public sealed class ParticleSystem : Component
    {
        public bool enableEmission { get; set; }
        public float emissionRate { get; set; }
        public float playbackSpeed { get; set; }

        public ParticleSystem() { enableEmission = true; emissionRate = 10; playbackSpeed = 1; }
    }

    public class Renderer : Component
    {
        Material _material;
        [NonSerialized] bool _ownMaterial; // a copy made by Instantiate makes its own material again

        public bool enabled { get; set; }
        public int sortingOrder { get; set; }

        public Renderer() { enabled = true; }

        // As in Unity, reading material gives this renderer its own copy of an assigned material.
        public Material material
        {
            get
            {
                if (_material == null) _material = new Material();
                else if (!_ownMaterial) _material = new Material(_material);
                _ownMaterial = true;
                return _material;
            }
            set { _material = value; _ownMaterial = false; }
        }
    }

    public sealed class LineRenderer : Renderer
    {
        internal Vector3[] positions = new Vector3[2];
        internal float startWidth = 1, endWidth = 1;

        public bool useWorldSpace { get; set; }

        public LineRenderer() { useWorldSpace = true; }

        public void SetPosition(int index, Vector3 position)
        {
            if (index < 0) throw new ArgumentOutOfRangeException("index");
            if (index >= positions.Length) Array.Resize(ref positions, index + 1);
            positions[index] = position;
        }

        public void SetWidth(float start, float end) { startWidth = start; endWidth = end; }
    }

    public sealed class Camera : Behaviour
    {
        // Orthographic projection with Unity's default size; the camera looks down +z without rotation.
        const float orthographicSize = 5f;

        public int cullingMask { get; set; }

        public Camera() { cullingMask = -1; }

        public static Camera main
        {
            // Only the one object FindWithTag returns is checked; if its camera is disabled this
            // gives null, while Unity goes on to another enabled camera with that tag.
            get
            {
                GameObject go = GameObject.FindWithTag("MainCamera");
                Camera cam = go == null ? null : go.GetComponent<Camera>();
                return cam != null && cam.enabled ? cam : null;
            }
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            // Uses the fixed size and screen above, whatever the camera holds: 10 world units over
            // 600 pixels, so pixel (480, 300) maps to the camera's x and y, and each pixel to the
            // right adds about 0.0167. Unity uses the camera's own size, rotation and projection.
            float unitsPerPixel = 2 * orthographicSize / Screen.height;
            Vector3 c = transform.position;
            return new Vector3(c.x + (position.x - Screen.width / 2f) * unitsPerPixel,
                               c.y + (position.y - Screen.height / 2f) * unitsPerPixel,
                               c.z + position.z);
        }
    }

    public sealed class Canvas : Behaviour { }

    public sealed class TextMesh : Component
    {
        public string text { get; set; }

        public TextMesh() { text = ""; }
    }

    public sealed class Gizmos
    {
        // The renderer is not rebuilt, so gizmos draw nothing.
        public static void DrawLine(Vector3 from, Vector3 to) { }
    }

    public struct LayerMask
    {
        static readonly Dictionary<string, int> layers = new Dictionary<string, int> { { "Default", 0 } };

        /// <summary>
        /// Only Default is known until AddLayer registers more; Unity's other built-in layers, such
        /// as UI at 5, give -1 here.
        /// </summary>
        public static int NameToLayer(string layerName)
        {
            int i;
            return layerName != null && layers.TryGetValue(layerName, out i) ? i : -1;
        }

        // Stand-in extra: the start registers the project's named layers (its tag manager settings).
        public static void AddLayer(int index, string name)
        {
            if (index < 0 || index > 31) throw new ArgumentOutOfRangeException("index");
            layers[name] = index;
        }
    }

    public enum FontStyle
    {
        Normal = 0,
        Bold = 1,
    }

    public enum TextAnchor
    {
        UpperLeft = 0,
        UpperCenter = 1,
        MiddleCenter = 4,
        MiddleRight = 5,
    }
}
