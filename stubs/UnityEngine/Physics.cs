// Stand-in for the Unity engine, not Unity's own code: plain physics. Rigidbodies move by their
// velocity; circles and spheres touch when their centres are closer than the sum of their radii.
// There is no collision response, only the messages.
using System.Collections.Generic;

namespace UnityEngine {

    public class Rigidbody : Component {
        public Vector3 velocity;
        public Vector3 angularVelocity;
        public float mass = 1;

        public void AddForce (Vector3 force) {
            velocity += force * (Time.fixedDeltaTime / mass);
        }

        public void AddTorque (Vector3 torque) {
            // Unity changes angular velocity by torque over the inertia tensor; this stub divides
            // by mass instead.
            angularVelocity += torque * (Time.fixedDeltaTime / mass);
        }
    }

    public class Collider : Component {
        public bool isTrigger;

        internal virtual float Radius { get { return 0; } }

        public Bounds bounds {
            get { return new Bounds (transform.position, Vector3.one * (2 * Radius)); }
        }
    }

    public class SphereCollider : Collider {
        public float radius = 0.5f;

        internal override float Radius { get { return radius; } }
    }

    public class Collider2D : Component {
        internal virtual float Radius { get { return 0; } }
    }

    public class CircleCollider2D : Collider2D {
        public float radius = 0.5f;

        internal override float Radius { get { return radius; } }
    }

    public class Collision {
        public GameObject gameObject { get; internal set; }
    }

    public class Collision2D {
        public GameObject gameObject { get; internal set; }
    }

    static class Physics {
        // The pairs of colliders that touched after the last step, by their ids.
        internal static HashSet<(int, int)> touching = new HashSet<(int, int)> ();

        internal static void Step (float dt) {
            List<GameObject> live = Engine.LiveObjects ();
            foreach (GameObject go in live) {
                Rigidbody body = go.GetComponent<Rigidbody> ();
                if (body != null) {
                    go.transform.position += body.velocity * dt;
                }
            }
            HashSet<(int, int)> now = new HashSet<(int, int)> ();
            // Unity needs a Rigidbody on one object of the pair and also sends Stay messages and
            // OnCollisionExit; this stub checks for no Rigidbody and sends neither.
            Contacts (live, now, (Collider a, Collider b) => a.Radius + b.Radius, (a, b) => {
                if (a.isTrigger || b.isTrigger) {
                    Engine.SendTo (a.gameObject, "OnTriggerEnter", b);
                    Engine.SendTo (b.gameObject, "OnTriggerEnter", a);
                } else {
                    Engine.SendTo (a.gameObject, "OnCollisionEnter", new Collision { gameObject = b.gameObject });
                    Engine.SendTo (b.gameObject, "OnCollisionEnter", new Collision { gameObject = a.gameObject });
                }
            }, (a, b) => {
                if (a.isTrigger || b.isTrigger) {
                    Engine.SendTo (a.gameObject, "OnTriggerExit", b);
                    Engine.SendTo (b.gameObject, "OnTriggerExit", a);
                }
            });
            Contacts (live, now, (Collider2D a, Collider2D b) => a.Radius + b.Radius, (a, b) => {
                Engine.SendTo (a.gameObject, "OnCollisionEnter2D", new Collision2D { gameObject = b.gameObject });
                Engine.SendTo (b.gameObject, "OnCollisionEnter2D", new Collision2D { gameObject = a.gameObject });
            }, null);
            touching = now;
        }

        // Finds the touching pairs of one kind of collider, and sends enter for the new ones and exit
        // for the ones that stopped touching while both stayed.
        static void Contacts<T> (List<GameObject> live, HashSet<(int, int)> now, System.Func<T, T, float> reach, System.Action<T, T> enter, System.Action<T, T> exit) where T : Component {
            List<T> colliders = new List<T> ();
            foreach (GameObject go in live) {
                foreach (Component c in go.components) {
                    if (c is T collider) {
                        colliders.Add (collider);
                    }
                }
            }
            for (int i = 0; i < colliders.Count; i++) {
                for (int j = i + 1; j < colliders.Count; j++) {
                    T a = colliders[i], b = colliders[j];
                    if (a.gameObject == b.gameObject) {
                        continue;
                    }
                    (int, int) pair = (System.Math.Min (a.id, b.id), System.Math.Max (a.id, b.id));
                    bool touches = Vector3.Distance (a.transform.position, b.transform.position) < reach (a, b);
                    if (touches) {
                        now.Add (pair);
                        if (!touching.Contains (pair)) {
                            enter (a, b);
                        }
                    } else if (touching.Contains (pair) && exit != null) {
                        exit (a, b);
                    }
                }
            }
        }
    }
}
