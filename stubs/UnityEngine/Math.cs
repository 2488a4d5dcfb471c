// Stand-in for Unity 5's math types (UnityEngine): Vector2, Vector3, Color, Rect, Quaternion, Mathf, Random,
// AnimationCurve, Keyframe and WrapMode. Only what src/ uses, doing the real arithmetic.
using System;
using System.Globalization;

namespace UnityEngine
{
    /// <summary>
    /// Numbers come from System.Random, so a given seed gives a different sequence than Unity's own
    /// generator would, and the seed comes from the environment rather than from Unity's seed
    /// setting in code.
    /// </summary>
    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y) { this.x = x; this.y = y; }

        public static Vector2 zero { get { return new Vector2(0, 0); } }

        public static float Distance(Vector2 a, Vector2 b)
        {
            float dx = a.x - b.x, dy = a.y - b.y;
            return (float)Math.Sqrt(dx * dx + dy * dy);
        }

        public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
        public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }

        public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1})", x, y); }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
        public static Vector3 up { get { return new Vector3(0, 1, 0); } }
        public static Vector3 right { get { return new Vector3(1, 0, 0); } }
        public static Vector3 forward { get { return new Vector3(0, 0, 1); } }

        public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
        {
            t = Mathf.Clamp(t, 0, 1);
            return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
        public static Vector3 operator *(float d, Vector3 a) { return new Vector3(a.x * d, a.y * d, a.z * d); }
        public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }

        public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z); }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public Color(float r, float g, float b) : this(r, g, b, 1f) { }

        public static Color white { get { return new Color(1, 1, 1, 1); } }
        public static Color red { get { return new Color(1, 0, 0, 1); } }
        public static Color green { get { return new Color(0, 1, 0, 1); } }
        public static Color gray { get { return new Color(0.5f, 0.5f, 0.5f, 1); } }

        public static Color Lerp(Color a, Color b, float t)
        {
            t = Mathf.Clamp(t, 0, 1);
            return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
        }

        public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a); }
    }

    // Properties (not fields) as in Unity; XmlSerializer round-trips them (Investimento.Clone).
    public struct Rect
    {
        public float x { get; set; }
        public float y { get; set; }
        public float width { get; set; }
        public float height { get; set; }

        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "(x:{0:F2}, y:{1:F2}, width:{2:F2}, height:{3:F2})", x, y, width, height);
        }
    }

    public struct Quaternion
    {
        public float x, y, z, w;

        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

        public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

        // Shortest-arc rotation taking fromDirection onto toDirection.
        public static Quaternion FromToRotation(Vector3 fromDirection, Vector3 toDirection)
        {
            Vector3 f = Normalized(fromDirection), t = Normalized(toDirection);
            if (IsZero(f) || IsZero(t)) return identity;
            float d = f.x * t.x + f.y * t.y + f.z * t.z;
            if (d >= 1f - 1e-6f) return identity;
            if (d <= -1f + 1e-6f)
            {
                // Opposite directions: half a turn about any axis perpendicular to f.
                Vector3 axis = Cross(Vector3.right, f);
                if (IsZero(axis)) axis = Cross(Vector3.up, f);
                axis = Normalized(axis);
                return new Quaternion(axis.x, axis.y, axis.z, 0);
            }
            Vector3 c = Cross(f, t);
            return Normalized(new Quaternion(c.x, c.y, c.z, 1f + d));
        }

        static Vector3 Cross(Vector3 a, Vector3 b) { return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x); }
        static bool IsZero(Vector3 v) { return v.x * v.x + v.y * v.y + v.z * v.z < 1e-10f; }

        static Vector3 Normalized(Vector3 v)
        {
            float m = (float)Math.Sqrt(v.x * v.x + v.y * v.y + v.z * v.z);
            return m < 1e-5f ? Vector3.zero : v / m;
        }

        static Quaternion Normalized(Quaternion q)
        {
            float m = (float)Math.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
            return new Quaternion(q.x / m, q.y / m, q.z / m, q.w / m);
        }

        public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1}, {3:F1})", x, y, z, w); }
    }

    public struct Mathf
    {
        public static float Abs(float f) { return Math.Abs(f); }
        public static int Abs(int value) { return Math.Abs(value); }

        public static int CeilToInt(float f) { return (int)Math.Ceiling(f); }

        public static float Clamp(float value, float min, float max) { return value < min ? min : value > max ? max : value; }
        public static int Clamp(int value, int min, int max) { return value < min ? min : value > max ? max : value; }

        // t is clamped to 0..1, as in Unity.
        public static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp(t, 0f, 1f); }

        public static int Max(int a, int b) { return a > b ? a : b; }
        public static int Min(int a, int b) { return a < b ? a : b; }
    }

    // System.Random, seeded from the environment variable UNITY_RANDOM_SEED when it is set (reseeded if it changes).
    public sealed class Random
    {
        static System.Random rng;
        static string seedText;

        static System.Random Rng
        {
            get
            {
                string s = Environment.GetEnvironmentVariable("UNITY_RANDOM_SEED");
                if (rng == null || s != seedText)
                {
                    seedText = s;
                    int seed;
                    rng = s != null && int.TryParse(s.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out seed)
                        ? new System.Random(seed) : new System.Random();
                }
                return rng;
            }
        }

        // Both ends inclusive.
        public static float Range(float min, float max)
        {
            const int steps = 1 << 24;
            float t = Rng.Next(0, steps + 1) / (float)steps;
            return min + (max - min) * t;
        }

        // max exclusive; equal bounds give min; reversed bounds give a value in max+1..min, as in Unity.
        public static int Range(int min, int max)
        {
            if (min == max) return min;
            return min < max ? Rng.Next(min, max) : Rng.Next(max + 1, min + 1);
        }
    }

    public enum WrapMode
    {
        Default = 0,
        ClampForever = 8,
    }

    // Properties with setters, as in Unity, so XmlSerializer can read curves inside the rules data.
    public struct Keyframe
    {
        public float time { get; set; }
        public float value { get; set; }
        public float inTangent { get; set; }
        public float outTangent { get; set; }

        public Keyframe(float time, float value, float inTangent, float outTangent)
        {
            this.time = time; this.value = value; this.inTangent = inTangent; this.outTangent = outTangent;
        }
    }

    // Linear between keys, clamped outside them (the project only uses ClampForever). Tangents are kept but not used.
    public sealed class AnimationCurve
    {
        Keyframe[] _keys = new Keyframe[0];

        public Keyframe[] keys
        {
            get { return (Keyframe[])_keys.Clone(); }
            set
            {
                _keys = value == null ? new Keyframe[0] : (Keyframe[])value.Clone();
                Array.Sort(_keys, (p, q) => p.time.CompareTo(q.time));
            }
        }

        /// <summary>
        /// Evaluate never reads either wrap mode, so it clamps before the first key and after the
        /// last whatever they hold; in Unity they decide that, and Loop or PingPong would repeat
        /// the curve.
        /// </summary>
        public WrapMode preWrapMode { get; set; }
        public WrapMode postWrapMode { get; set; }

        /// <summary>
        /// With keys (0,0) and (2,10) and flat tangents, this gives 2.5 at time 0.5, while Unity's
        /// curve eases out of the first key and gives about 1.56.
        /// </summary>
        public float Evaluate(float time)
        {
            int n = _keys.Length;
            if (n == 0) return 0;
            if (time <= _keys[0].time) return _keys[0].value;
            if (time >= _keys[n - 1].time) return _keys[n - 1].value;
            int i = 1;
            while (_keys[i].time < time) i++;
            Keyframe k0 = _keys[i - 1], k1 = _keys[i];
            float span = k1.time - k0.time;
            return span <= 0 ? k1.value : k0.value + (k1.value - k0.value) * ((time - k0.time) / span);
        }
    }
}
