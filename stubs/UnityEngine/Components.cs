// Stand-in for the Unity engine: the built-in components the scripts use (colliders, renderers,
// camera, animation, particles, audio, navigation), each keeping what it was told to do.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider : Component
    {
        [SerializeField] bool disabled;
        public bool enabled { get { return !disabled; } set { disabled = !value; } }
        public bool isTrigger;

        internal virtual Vector3 Center { get { return transform.position; } }
        internal virtual Vector3 Extents { get { return transform.lossyScale / 2; } }

        internal bool Overlaps(Collider other)
        {
            Vector3 d = Center - other.Center, e = Extents, o = other.Extents;
            return Math.Abs(d.x) < Math.Abs(e.x) + Math.Abs(o.x) && Math.Abs(d.y) < Math.Abs(e.y) + Math.Abs(o.y) && Math.Abs(d.z) < Math.Abs(e.z) + Math.Abs(o.z);
        }

        internal bool Hit(Ray ray, out float distance)
        {
            float near = 0, far = float.PositiveInfinity;
            Vector3 c = Center, e = Extents;
            float[] origin = { ray.origin.x, ray.origin.y, ray.origin.z }, dir = { ray.direction.x, ray.direction.y, ray.direction.z };
            float[] min = { c.x - Math.Abs(e.x), c.y - Math.Abs(e.y), c.z - Math.Abs(e.z) }, max = { c.x + Math.Abs(e.x), c.y + Math.Abs(e.y), c.z + Math.Abs(e.z) };
            distance = 0;
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(dir[i]) < 1e-6f)
                {
                    if (origin[i] < min[i] || origin[i] > max[i]) return false;
                    continue;
                }
                float t1 = (min[i] - origin[i]) / dir[i], t2 = (max[i] - origin[i]) / dir[i];
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
                if (near > far) return false;
            }
            distance = near;
            return true;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
        internal override Vector3 Center { get { return transform.position + transform.rotation * Vector3.Scale(transform.lossyScale, center); } }
        internal override Vector3 Extents { get { return Vector3.Scale(transform.lossyScale, size) / 2; } }
    }

    public class Material : Object
    {
        Dictionary<string, Color> colors = new Dictionary<string, Color>();
        Dictionary<string, float> floats = new Dictionary<string, float>();
        public Material(string name) { this.name = name; }
        public void SetColor(string property, Color color) { colors[property] = color; }
        public Color GetColor(string property) { return colors.TryGetValue(property, out Color c) ? c : Color.black; }
        public void SetFloat(string property, float value) { floats[property] = value; }
        public float GetFloat(string property) { return floats.TryGetValue(property, out float f) ? f : 0; }
    }

    public class Renderer : Component
    {
        [SerializeField] bool disabled;
        public bool enabled { get { return !disabled; } set { disabled = !value; } }
        public Material material;
    }

    public class LineRenderer : Renderer
    {
        public Vector3[] positions = new Vector3[0];
        public Color startColor = Color.white, endColor = Color.white;
        public int positionCount { get { return positions.Length; } set { Array.Resize(ref positions, value); } }
        public void SetPosition(int index, Vector3 position) { positions[index] = position; }
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60;
        public bool orthographic;
        public float orthographicSize = 5;

        public static Camera main
        {
            get
            {
                foreach (Object o in FindObjectsOfType(typeof(Camera)))
                    if (((Camera)o).tag == "MainCamera") return (Camera)o;
                return null;
            }
        }

        /// <summary>The camera looks straight down: screen point (x, y) is world point (x, z), one unit to one.</summary>
        public Ray ScreenPointToRay(Vector3 position)
        {
            return new Ray(new Vector3(position.x, transform.position.y, position.y), Vector3.down);
        }
    }

    public class AnimationClip : Object
    {
        public AnimationClip(string name) { this.name = name; }
    }

    public class Animation : Behaviour
    {
        public List<string> played = new List<string>();
        public bool Play(string animation) { played.Add(animation); return true; }
    }

    public class Animator : Behaviour
    {
        Dictionary<string, bool> bools = new Dictionary<string, bool>();
        Dictionary<string, float> floats = new Dictionary<string, float>();
        public List<string> played = new List<string>();

        public void SetBool(string name, bool value) { bools[name] = value; }
        public bool GetBool(string name) { return bools.TryGetValue(name, out bool b) && b; }
        public void SetFloat(string name, float value) { floats[name] = value; }
        /// <summary>Moves the value towards the target, reaching it over dampTime.</summary>
        public void SetFloat(string name, float value, float dampTime, float deltaTime)
        {
            float current = GetFloat(name);
            floats[name] = current + (value - current) * Mathf.Clamp01(deltaTime / dampTime);
        }
        public float GetFloat(string name) { return floats.TryGetValue(name, out float f) ? f : 0; }
        public void Play(string stateName) { played.Add(stateName); }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying;
        public bool emitting = true;
        public float time;

        public struct EmissionModule
        {
            internal ParticleSystem system;
            public bool enabled { get { return system.emitting; } set { system.emitting = value; } }
        }
        public EmissionModule emission { get { return new EmissionModule { system = this }; } }

        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
        /// <summary>Fast-forwards to t seconds (from zero when restart is set) and leaves the system paused.</summary>
        public void Simulate(float t, bool withChildren, bool restart)
        {
            time = restart ? t : time + t;
            isPlaying = false;
        }
    }

    public class AudioClip : Object
    {
        public AudioClip(string name) { this.name = name; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop, mute, isPlaying;
        public float volume = 1;
        public List<AudioClip> played = new List<AudioClip>();

        public void Play() { isPlaying = true; played.Add(clip); }
        public void Stop() { isPlaying = false; }
        public void PlayOneShot(AudioClip clip) { PlayOneShot(clip, 1); }
        public void PlayOneShot(AudioClip clip, float volumeScale) { played.Add(clip); }
    }

    public enum NavMeshPathStatus { PathComplete, PathPartial, PathInvalid }

    public class NavMeshPath
    {
        public Vector3[] corners = new Vector3[0];
    }

    public static class NavMesh
    {
        public const int AllAreas = -1;
        /// <summary>The stand-in's walkable area is open ground: the path is the straight line.</summary>
        public static bool CalculatePath(Vector3 sourcePosition, Vector3 targetPosition, int areaMask, NavMeshPath path)
        {
            path.corners = new[] { sourcePosition, targetPosition };
            return true;
        }
    }

    /// <summary>Walks straight to its destination at its speed, one step each frame.</summary>
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        public float stoppingDistance;
        public bool stopped, hasPath;
        public Vector3 destination, velocity;

        public NavMeshPathStatus pathStatus { get { return NavMeshPathStatus.PathComplete; } }
        public Vector3 desiredVelocity { get { return stopped ? Vector3.zero : velocity; } }
        public float remainingDistance { get { return hasPath ? Vector3.Distance(transform.position, destination) : 0; } }

        /// <summary>The ground is flat: the agent keeps its own height.</summary>
        public bool SetDestination(Vector3 target) { destination = new Vector3(target.x, transform.position.y, target.z); hasPath = true; return true; }
        public void Stop() { stopped = true; velocity = Vector3.zero; }
        public void Resume() { stopped = false; }
        public bool Warp(Vector3 newPosition) { transform.position = newPosition; hasPath = false; velocity = Vector3.zero; return true; }

        internal void Move(float deltaTime)
        {
            if (stopped || !hasPath) { velocity = Vector3.zero; return; }
            Vector3 to = destination - transform.position;
            float step = speed * deltaTime;
            if (to.magnitude <= step)
            {
                transform.position = destination;
                hasPath = false;
                velocity = Vector3.zero;
                return;
            }
            velocity = to.normalized * speed;
            transform.position += velocity * deltaTime;
        }
    }
}
