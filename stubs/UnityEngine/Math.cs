// Stand-in for the Unity engine, not Unity's own code: vectors, colours, rectangles, bounds, Mathf and
// Random, as far as the scripts and the host use them.
using System.Globalization;

namespace UnityEngine {

    public struct Vector2 {
        public float x, y;

        public Vector2 (float x, float y) {
            this.x = x;
            this.y = y;
        }

        public float magnitude { get { return (float) System.Math.Sqrt (x * x + y * y); } }
        public Vector2 normalized { get { float m = magnitude; return m > 1e-5f ? this / m : new Vector2 (0, 0); } }

        public static float Distance (Vector2 a, Vector2 b) { return (a - b).magnitude; }

        public static Vector2 operator + (Vector2 a, Vector2 b) { return new Vector2 (a.x + b.x, a.y + b.y); }
        public static Vector2 operator - (Vector2 a, Vector2 b) { return new Vector2 (a.x - b.x, a.y - b.y); }
        public static Vector2 operator * (Vector2 a, float d) { return new Vector2 (a.x * d, a.y * d); }
        public static Vector2 operator / (Vector2 a, float d) { return new Vector2 (a.x / d, a.y / d); }

        public static implicit operator Vector3 (Vector2 v) { return new Vector3 (v.x, v.y, 0); }
        public static implicit operator Vector2 (Vector3 v) { return new Vector2 (v.x, v.y); }
    }

    public struct Vector3 {
        public float x, y, z;

        public Vector3 (float x, float y, float z = 0) {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 one { get { return new Vector3 (1, 1, 1); } }
        public static Vector3 forward { get { return new Vector3 (0, 0, 1); } }

        public float magnitude { get { return (float) System.Math.Sqrt (x * x + y * y + z * z); } }
        public float sqrMagnitude { get { return x * x + y * y + z * z; } }
        public Vector3 normalized { get { float m = magnitude; return m > 1e-5f ? this / m : new Vector3 (0, 0, 0); } }

        public static float Distance (Vector3 a, Vector3 b) { return (a - b).magnitude; }

        public static Vector3 MoveTowards (Vector3 current, Vector3 target, float maxDistanceDelta) {
            Vector3 gap = target - current;
            float d = gap.magnitude;
            return d <= maxDistanceDelta || d == 0 ? target : current + gap / d * maxDistanceDelta;
        }

        public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator * (Vector3 a, float d) { return new Vector3 (a.x * d, a.y * d, a.z * d); }
        public static Vector3 operator / (Vector3 a, float d) { return new Vector3 (a.x / d, a.y / d, a.z / d); }

        public override string ToString () {
            return string.Format (CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
        }
    }

    public struct Color {
        public float r, g, b, a;

        public Color (float r, float g, float b, float a = 1) {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color white { get { return new Color (1, 1, 1); } }
        public static Color black { get { return new Color (0, 0, 0); } }

        public override string ToString () {
            return string.Format (CultureInfo.InvariantCulture, "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a);
        }
    }

    public struct Rect {
        public float x, y, width, height;

        public Rect (float x, float y, float width, float height) {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }
    }

    public struct Bounds {
        public Vector3 center, size;

        public Bounds (Vector3 center, Vector3 size) {
            this.center = center;
            this.size = size;
        }
    }

    public static class Mathf {
        public static float Pow (float f, float p) { return (float) System.Math.Pow (f, p); }
        public static float Max (float a, float b) { return a > b ? a : b; }
    }

    public static class Random {
        static System.Random random = new System.Random ();

        public static void InitState (int seed) {
            random = new System.Random (seed);
        }

        /// <summary>
        /// The maximum is never returned here, since NextDouble stays below 1. Unity's float Range
        /// can return it.
        /// </summary>
        public static float Range (float min, float max) {
            return min + (float) random.NextDouble () * (max - min);
        }

        /// <summary>
        /// The maximum is left out, as in Unity.
        /// </summary>
        public static int Range (int min, int max) {
            return max > min ? random.Next (min, max) : min;
        }
    }
}
