// Stand-in for the Unity engine, not Unity's own code: sprites, textures, materials and particle
// systems. Nothing is drawn; the host's art is blank placeholders.
namespace UnityEngine {

    public class Texture : Object {
        public int width, height;
    }

    public class Texture2D : Texture {
        public Texture2D (int width, int height) {
            this.width = width;
            this.height = height;
        }
    }

    public class Material : Object {
        public Texture mainTexture;
    }

    public class Sprite : Object {
        /// <summary>
        /// The sprite takes the texture's name.
        /// </summary>
        public static Sprite Create (Texture2D texture, Rect rect, Vector2 pivot) {
            return new Sprite { name = texture.name };
        }
    }

    public class Renderer : Component {
        // The size the host gives the drawn object, in world units.
        public Vector3 size = Vector3.one;

        public Bounds bounds {
            get { return new Bounds (transform.position, size); }
        }
    }

    public class SpriteRenderer : Renderer {
        public Sprite sprite;
    }

    /// <summary>
    /// Plays when made, and stops by itself after its duration in game time.
    /// </summary>
    public class ParticleSystem : Component {
        public float duration = 1;
        bool playing;
        float played;

        public bool isPlaying { get { return playing; } }

        void Awake () {
            Play ();
        }

        void Update () {
            played += Time.deltaTime;
            if (played >= duration) {
                playing = false;
            }
        }

        public void Play () {
            playing = true;
            played = 0;
        }

        public void Stop () {
            playing = false;
        }
    }
}
