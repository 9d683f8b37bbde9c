// Stand-in for the game engine (UnityEngine): NavMeshAgent, Light, AudioSource, renderers, Material, Mesh, ParticleSystem, Gizmos.
using System.Collections.Generic;

namespace UnityEngine.AI
{
    // Moves straight toward its destination at speed each frame, facing where it goes.
    public class NavMeshAgent : MonoBehaviour
    {
        public float speed = 3.5f, stoppingDistance;
        public bool isStopped;
        public Vector3 destination { get; set; }
        public bool hasPath { get; private set; }
        public Vector3 velocity { get; private set; }
        public bool SetDestination(Vector3 target) { destination = target; hasPath = true; return true; }

        void Update()
        {
            velocity = Vector3.zero;
            if (!hasPath || isStopped || Time.deltaTime <= 0) return;
            Vector3 to = destination - transform.position;
            float step = System.Math.Min(speed * Time.deltaTime, to.magnitude - stoppingDistance);
            if (step <= 0) return;
            Vector3 dir = to.normalized;
            transform.position += dir * step;
            velocity = dir * (step / Time.deltaTime);
            if (dir.x != 0 || dir.z != 0) transform.rotation = Quaternion.LookRotation(new Vector3(dir.x, 0, dir.z));
        }
    }
}

namespace UnityEngine
{
    public class Light : Behaviour
    {
        public float intensity = 1f;
    }

    public class AudioSource : Behaviour
    {
        public float pitch = 1f, volume = 1f;
    }

    public class Material : Object
    {
        public Color color = Color.white;
        public Material() { name = "Default-Material"; }
        public Material(Material source) { name = source.name; color = source.color; }
    }

    public class Mesh : Object { }

    public class Renderer : Component
    {
        Material mat;
        bool instanced;
        public bool enabled { get; set; } = true;
        // Like the engine, the first read of material makes this renderer its own copy.
        public Material material
        {
            get { if (!instanced) { mat = mat != null ? new Material(mat) { name = mat.name + " (Instance)" } : new Material(); instanced = true; } return mat; }
            set { mat = value; instanced = true; }
        }
    }

    public class MeshRenderer : Renderer { }

    public class SkinnedMeshRenderer : Renderer
    {
        public Mesh sharedMesh { get; set; }
    }

    public class ParticleSystem : Component { }

    // Drawn items are kept as readable lines ("Line a b color", "WireSphere c r color", ...).
    public static class Gizmos
    {
        public static Color color = Color.white;
        public static readonly List<string> Drawn = new List<string>();
        public static void DrawLine(Vector3 from, Vector3 to) => Drawn.Add($"Line {from} {to} {color}");
        public static void DrawWireSphere(Vector3 center, float radius) => Drawn.Add($"WireSphere {center} {radius} {color}");
        internal static void ResetState() { Drawn.Clear(); color = Color.white; }
    }
}
