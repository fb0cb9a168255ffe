// Stand-in for the Unity engine, not Unity's own code: time, screen, camera, log, saved preferences,
// input and the audio listener. The host sets the input and the preferences file.
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine {

    public static class Time {
        public static float timeScale = 1;
        public static float fixedDeltaTime = 0.02f;
        public static float deltaTime;
        public static int frameCount;
    }

    public static class Screen {
        /// <summary>
        /// The size is fixed at 720 by 1280 here, unlike Unity, where Screen.width and
        /// Screen.height report the real display or window.
        /// </summary>
        public static int width = 720;
        public static int height = 1280;
    }

    public static class Debug {
        public static void Log (object message) {
            System.Console.WriteLine (message);
        }
    }

    public static class AudioListener {
        public static float volume = 1;
    }

    /// <summary>
    /// An orthographic camera looking down the z axis.
    /// </summary>
    public class Camera : Behaviour {
        public float orthographicSize = 5;

        /// <summary>
        /// This gives the Camera of the first live object that has one, whatever its tag, unlike
        /// Unity, whose Camera.main looks for an enabled camera tagged MainCamera.
        /// </summary>
        public static Camera main {
            get {
                foreach (GameObject go in Engine.LiveObjects ()) {
                    Camera c = go.GetComponent<Camera> ();
                    if (c != null) {
                        return c;
                    }
                }
                return null;
            }
        }

        float HalfWidth { get { return orthographicSize * Screen.width / Screen.height; } }

        public Vector3 ScreenToWorldPoint (Vector3 p) {
            Vector3 c = transform.position;
            return new Vector3 (c.x + (2 * p.x / Screen.width - 1) * HalfWidth, c.y + (2 * p.y / Screen.height - 1) * orthographicSize, c.z + p.z);
        }

        public Vector3 WorldToScreenPoint (Vector3 p) {
            Vector3 c = transform.position;
            return new Vector3 (((p.x - c.x) / HalfWidth + 1) / 2 * Screen.width, ((p.y - c.y) / orthographicSize + 1) / 2 * Screen.height, p.z - c.z);
        }

        public Vector3 ViewportToWorldPoint (Vector3 p) {
            return ScreenToWorldPoint (new Vector3 (p.x * Screen.width, p.y * Screen.height, p.z));
        }
    }

    /// <summary>
    /// Kept in a text file, one key a line, written on every change. The host sets the path.
    /// </summary>
    public static class PlayerPrefs {
        static string file;
        static Dictionary<string, string> values;

        public static string path {
            get { return file; }
            set { file = value; values = null; }
        }

        static Dictionary<string, string> Values {
            get {
                if (values == null) {
                    values = new Dictionary<string, string> ();
                    if (file != null && File.Exists (file)) {
                        foreach (string line in File.ReadAllLines (file)) {
                            string[] kv = line.Split ('\t');
                            values[kv[0]] = kv[1];
                        }
                    }
                }
                return values;
            }
        }

        static void Set (string key, string value) {
            if (Values.TryGetValue (key, out string old) && old == value) {
                return;
            }
            Values[key] = value;
            // Each change is written to the file at once, unlike Unity, which writes preferences
            // on PlayerPrefs.Save or when the application quits.
            Save ();
        }

        static void Save () {
            if (file != null) {
                List<string> lines = new List<string> ();
                foreach (KeyValuePair<string, string> kv in Values) {
                    lines.Add (kv.Key + "\t" + kv.Value);
                }
                File.WriteAllLines (file, lines);
            }
        }

        public static bool HasKey (string key) {
            return Values.ContainsKey (key);
        }

        public static void DeleteAll () {
            Values.Clear ();
            Save ();
        }

        public static void SetInt (string key, int value) {
            Set (key, value.ToString (CultureInfo.InvariantCulture));
        }

        public static void SetFloat (string key, float value) {
            Set (key, value.ToString ("R", CultureInfo.InvariantCulture));
        }

        public static void SetString (string key, string value) {
            Set (key, value);
        }

        public static int GetInt (string key) {
            int.TryParse (GetString (key), NumberStyles.Integer, CultureInfo.InvariantCulture, out int value);
            return value;
        }

        public static float GetFloat (string key) {
            float.TryParse (GetString (key), NumberStyles.Float, CultureInfo.InvariantCulture, out float value);
            return value;
        }

        public static string GetString (string key) {
            return Values.TryGetValue (key, out string value) ? value : "";
        }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch {
        public Vector2 position;
        public TouchPhase phase;
    }

    /// <summary>
    /// One mouse button and one finger, set by the host.
    /// </summary>
    public static class Input {
        static bool held, down;
        static Vector3 mouse;
        static int touches;
        static Touch touch;

        public static Vector3 mousePosition { get { return mouse; } }
        public static int touchCount { get { return touches; } }

        public static bool GetMouseButton (int button) {
            return button == 0 && held;
        }

        // True on the first frame of a press only.
        public static bool GetMouseButtonDown (int button) {
            return button == 0 && down;
        }

        /// <summary>
        /// The index is ignored and the one finger is returned even when touchCount is 0, unlike
        /// Unity, which throws for an index out of range.
        /// </summary>
        public static Touch GetTouch (int index) {
            return touch;
        }

        public static void PressMouse (Vector2 position) {
            held = down = true;
            mouse = position;
        }

        public static void PutFinger (Vector2 position) {
            touches = 1;
            touch = new Touch { position = position, phase = TouchPhase.Began };
        }

        public static void MoveTo (Vector2 position) {
            mouse = position;
            touch.position = position;
            if (touch.phase != TouchPhase.Began) {
                touch.phase = TouchPhase.Moved;
            }
        }

        public static void Release () {
            held = down = false;
            touches = 0;
        }

        internal static void EndFrame () {
            down = false;
            touch.phase = TouchPhase.Stationary;
        }
    }
}
