// Stand-in for the Unity engine, not Unity's own code: objects, game objects, components and
// transforms, as far as the game's scripts and the host example use them.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {

#pragma warning disable 660, 661
    public class Object {
        string objectName;
        internal bool destroyed;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        internal virtual bool IsDestroyed { get { return destroyed; } }

        // As in Unity, a destroyed object compares equal to null.
        public static bool operator == (Object a, Object b) {
            bool aNull = (object) a == null || a.IsDestroyed, bNull = (object) b == null || b.IsDestroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals (a, b);
        }

        public static bool operator != (Object a, Object b) {
            return !(a == b);
        }

        /// <summary>
        /// Clones a game object with its components (fields copied) and children, names the clone
        /// "name(Clone)" and puts it in the scene.
        /// </summary>
        public static T Instantiate<T> (T original) where T : Object {
            // Only a game object can be cloned here, and passing a component throws
            // InvalidCastException. Unity clones the component's game object and returns the
            // copied component.
            GameObject clone = GameObject.Clone ((GameObject) (Object) original, null);
            clone.name = original.name + "(Clone)";
            Engine.Awaken (clone);
            return (T) (Object) clone;
        }

        /// <summary>
        /// The object goes at the end of the frame.
        /// </summary>
        public static void Destroy (Object obj) {
            if (obj != null) {
                Engine.doomed.Add (obj);
            }
        }
    }
#pragma warning restore 660, 661

    public class GameObject : Object {
        internal static List<GameObject> all = new List<GameObject> ();
        internal List<Component> components = new List<Component> ();
        internal bool isPrefab;
        bool active = true;
        public string tag = "Untagged";
        public Transform transform;

        public GameObject (string name) {
            this.name = name;
            transform = AddComponent<Transform> ();
            all.Add (this);
        }

        public bool activeSelf { get { return active; } }

        public bool activeInHierarchy {
            get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        // In the scene: not destroyed, and not part of a prefab.
        internal bool InScene {
            get { return !destroyed && (transform.parent == null ? !isPrefab : transform.parent.gameObject.InScene); }
        }

        internal bool Live { get { return InScene && activeInHierarchy; } }

        public void SetActive (bool value) {
            active = value;
        }

        public T AddComponent<T> () where T : Component, new () {
            T c = new T ();
            Add (c);
            return c;
        }

        void Add (Component c) {
            c.gameObject = this;
            components.Add (c);
        }

        public T GetComponent<T> () {
            foreach (Component c in components) {
                if (c is T t && !c.destroyed) {
                    return t;
                }
            }
            return default (T);
        }

        public static GameObject Find (string name) {
            // Matched by name only. Unity also takes a path such as "Canvas/pause".
            return Engine.LiveObjects ().Find (g => g.name == name);
        }

        public static GameObject FindWithTag (string tag) {
            return Engine.LiveObjects ().Find (g => g.tag == tag);
        }

        public static GameObject FindGameObjectWithTag (string tag) {
            return FindWithTag (tag);
        }

        public static GameObject[] FindGameObjectsWithTag (string tag) {
            return Engine.LiveObjects ().FindAll (g => g.tag == tag).ToArray ();
        }

        internal static GameObject Clone (GameObject original, Transform parent) {
            GameObject go = new GameObject (original.name);
            go.tag = original.tag;
            go.active = original.active;
            go.transform.SetParent (parent, false);
            go.transform.position = original.transform.position;
            foreach (Component c in original.components) {
                if (c is Transform || c.destroyed) {
                    continue;
                }
                Component copy = (Component) Activator.CreateInstance (c.GetType (), true);
                // Every field, private ones too, is copied by reference, so a clone shares lists
                // and arrays with its original. Unity copies serialized fields only and gives the
                // clone its own lists.
                for (Type t = c.GetType (); t != typeof (Component); t = t.BaseType) {
                    foreach (FieldInfo f in t.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
                        f.SetValue (copy, f.GetValue (c));
                    }
                }
                go.Add (copy);
            }
            foreach (Transform child in original.transform.children.ToArray ()) {
                Clone (child.gameObject, go.transform);
            }
            return go;
        }
    }

    public class Component : Object {
        static int lastId;
        internal readonly int id = ++lastId;
        internal bool awoken, started;

        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

        internal override bool IsDestroyed { get { return destroyed || gameObject.destroyed; } }

        public T GetComponent<T> () {
            return gameObject.GetComponent<T> ();
        }

        public T GetComponentInChildren<T> () {
            foreach (T c in GetComponentsInChildren<T> (false)) {
                return c;
            }
            return default (T);
        }

        public T[] GetComponentsInChildren<T> (bool includeInactive) {
            List<T> found = new List<T> ();
            Collect (gameObject, includeInactive, found);
            return found.ToArray ();
        }

        static void Collect<T> (GameObject go, bool includeInactive, List<T> found) {
            if (!includeInactive && !go.activeInHierarchy) {
                return;
            }
            foreach (Component c in go.components) {
                if (c is T t && !c.destroyed) {
                    found.Add (t);
                }
            }
            foreach (Transform child in go.transform.children) {
                Collect (child.gameObject, includeInactive, found);
            }
        }
    }

    public class Behaviour : Component {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour {
        public Coroutine StartCoroutine (System.Collections.IEnumerator routine) {
            return Engine.StartCoroutine (this, routine);
        }

        public static void print (object message) {
            Debug.Log (message);
        }
    }

    /// <summary>
    /// Position only: no rotation or scale. A child keeps its offset from its parent.
    /// </summary>
    public class Transform : Component {
        Vector3 localPosition;
        internal List<Transform> children = new List<Transform> ();

        public Transform parent { get; private set; }

        public Vector3 position {
            get { return parent == null ? localPosition : parent.position + localPosition; }
            set { localPosition = parent == null ? value : value - parent.position; }
        }

        public void SetParent (Transform newParent, bool worldPositionStays = true) {
            Vector3 world = position;
            if (parent != null) {
                parent.children.Remove (this);
            }
            parent = newParent;
            if (parent != null) {
                parent.children.Add (this);
            }
            if (worldPositionStays) {
                position = world;
            }
        }

        public void Translate (Vector3 translation) {
            position += translation;
        }
    }
}
