// Stand-in for the Unity engine, which can't be had here: the built-in components, kept plain (no rendering, no sound).
namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public Vector3 velocity;
        internal Vector3 force;

        // Applied in the next fixed step, to a unit mass.
        public void AddForce(Vector3 f)
        {
            force = force + f;
        }
    }

    // Every collider is a sphere at its object's position.
    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        public float radius = 0.5f;
    }

    public class Collision
    {
        internal Collision(GameObject other)
        {
            gameObject = other;
        }

        public GameObject gameObject { get; private set; }
    }

    public class Material : Object
    {
        public Material(string name)
        {
            this.name = name;
        }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        Material[] list = new Material[0];

        public Material material
        {
            get { return list.Length == 0 ? null : list[0]; }
            set
            {
                Material[] m = list.Length == 0 ? new Material[1] : materials;
                m[0] = value;
                list = m;
            }
        }

        public Material[] materials
        {
            get { return (Material[])list.Clone(); }
            set { list = (Material[])value.Clone(); }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
        public void Clear() { }
    }

    public class AudioSource : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
    }

    public class TextMesh : Component
    {
        public string text;
    }

    public class Camera : Component
    {
        public static Camera main
        {
            get
            {
                GameObject g = GameObject.FindGameObjectWithTag("MainCamera");
                return g == null ? null : g.GetComponent<Camera>();
            }
        }

        public static Camera mainCamera { get { return main; } }
    }
}
