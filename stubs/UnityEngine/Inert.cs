// Stand-in for UnityEngine (Unity engine): rendering, physics, particles, animation and audio components —
// inert: they keep the values set on them and draw, simulate and play nothing, except that a body that is not
// kinematic moves by its velocity on each physics step, and queries find colliders, each an upright cylinder of its
// radius round its object's position on the ground plane (x, z).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
        /// <summary>
        /// The material property below hands back this same object. In Unity, reading material
        /// clones the shared material into a per-renderer copy, so changes made through it do not
        /// reach other renderers that share the material.
        /// </summary>
        public Material sharedMaterial { get; set; }
        // Like Unity's, a renderer always has a material (a blank one when none was set).
        public Material material { get { return sharedMaterial ?? (sharedMaterial = new Material((Shader) null)); } set { sharedMaterial = value; } }
        public Material[] materials { get; set; } = new Material[0];
    }

    public sealed class MeshRenderer : Renderer
    {
    }

    public sealed class SkinnedMeshRenderer : Renderer
    {
        public Transform[] bones { get; set; } = new Transform[0];
        public Mesh sharedMesh { get; set; }
        public bool updateWhenOffscreen { get; set; }
    }

    public sealed class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
    }

    public sealed class ParticleSystemRenderer : Renderer
    {
    }

    public sealed class MeshFilter : Component
    {
        /// <summary>
        /// Reading mesh returns the shared mesh itself. In Unity, reading MeshFilter.mesh clones
        /// the shared mesh for this filter.
        /// </summary>
        public Mesh mesh { get; set; }
        public Mesh sharedMesh { get { return mesh; } set { mesh = value; } }
    }

    public sealed class Camera : Behaviour
    {
        public float fieldOfView { get; set; } = 60f;
        public float nearClipPlane { get; set; } = 0.3f;
        public float farClipPlane { get; set; } = 1000f;
        public float orthographicSize { get; set; } = 5f;
        public int cullingMask { get; set; } = -1;
        public RenderTexture targetTexture { get; set; }
        public float aspect => targetTexture != null ? (float)targetTexture.width / targetTexture.height : (float)Screen.width / Screen.height;

        // Screen space taken as the camera's local x/y plane at one unit per pixel, centred on the screen.
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 local = transform.InverseTransformPoint(position);
            return new Vector3(local.x + Screen.width / 2f, local.y + Screen.height / 2f, local.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            return transform.TransformPoint(new Vector3(position.x - Screen.width / 2f, position.y - Screen.height / 2f, position.z));
        }
    }

    public sealed class Canvas : Behaviour
    {
        public Camera worldCamera { get; set; }
        public int sortingOrder { get; set; }

        /// <summary>
        /// Does nothing here. In Unity, this forces a layout and graphic rebuild of all canvases.
        /// </summary>
        public static void ForceUpdateCanvases()
        {
        }
    }

    public sealed class CanvasGroup : Component
    {
        public float alpha { get; set; } = 1f;
        public bool interactable { get; set; } = true;
    }

    public sealed class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public float volume { get; set; } = 1f;
        /// <summary>
        /// Stays true after Play until Stop is called, even for a clip that does not loop. In
        /// Unity, isPlaying turns false once a non-looping clip ends.
        /// </summary>
        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public struct AnimatorStateInfo
    {
        public int fullPathHash { get; internal set; }
    }

    // Keeps parameters and the last state played; runs no animation.
    public sealed class Animator : Behaviour
    {
        private readonly Dictionary<int, object> _parameters = new Dictionary<int, object>();
        private int _state;

        // FNV-1a of the name (any stable hash will do: callers only compare hashes made here).
        public static int StringToHash(string name)
        {
            unchecked
            {
                int hash = (int)2166136261;
                foreach (char c in name)
                {
                    hash = (hash ^ c) * 16777619;
                }
                return hash;
            }
        }

        public void Play(string stateName) => _state = StringToHash(stateName);
        public void Play(int stateNameHash) => _state = stateNameHash;
        public void Play(int stateNameHash, int layer) => _state = stateNameHash;
        public void SetTrigger(int id) => _parameters[id] = true;
        public void SetFloat(int id, float value) => _parameters[id] = value;
        public void SetInteger(int id, int value) => _parameters[id] = value;
        public void SetBool(int id, bool value) => _parameters[id] = value;
        public bool GetBool(int id) => _parameters.ContainsKey(id) && _parameters[id] is bool && (bool)_parameters[id];
        /// <summary>
        /// Every name gives 0 here. Unity returns -1 for a layer name the controller does not have.
        /// </summary>
        public int GetLayerIndex(string layerName) => 0;
        public bool IsInTransition(int layerIndex) => false;
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo { fullPathHash = _state };

        public void SetLayerWeight(int layerIndex, float weight)
        {
        }
    }

    public class PhysicMaterial : Object
    {
    }

    public class Collider : Component
    {
        public bool isTrigger { get; set; }
        public PhysicMaterial material { get; set; }
    }

    public sealed class CapsuleCollider : Collider
    {
        public float radius { get; set; } = 0.5f;
    }

    public enum RigidbodyInterpolation
    {
        None,
        Interpolate,
        Extrapolate
    }

    public sealed class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }
        public bool isKinematic { get; set; }
        public float sleepThreshold { get; set; } = 0.005f;
        public RigidbodyInterpolation interpolation { get; set; }
    }

    public struct RaycastHit
    {
        public Collider collider { get; set; }
        public float distance { get; set; }
    }

    // A step moves each body by its velocity; a query finds the active colliders of the layers in its mask whose
    // cylinder (radius 0.5 unless a capsule says otherwise) the shape reaches on the ground plane.
    public static class Physics
    {
        public static int RaycastNonAlloc(Ray ray, RaycastHit[] results, float maxDistance, int layerMask)
        {
            List<RaycastHit> hits = new List<RaycastHit>();
            Vector2 origin = Ground(ray.origin);
            Vector2 direction = Ground(ray.direction).normalized;
            foreach (Collider collider in Colliders(layerMask))
            {
                // The nearest point of the ray to the centre, and back from it to where the ray enters the circle.
                Vector2 toCentre = Ground(collider.transform.position) - origin;
                float along = toCentre.x * direction.x + toCentre.y * direction.y;
                float square = Radius(collider) * Radius(collider) - (toCentre - direction * along).sqrMagnitude;
                float distance = square < 0f ? -1f : Math.Max(0f, along - (float)Math.Sqrt(square));
                if (square >= 0f && along + (float)Math.Sqrt(square) >= 0f && distance <= maxDistance)
                {
                    hits.Add(new RaycastHit { collider = collider, distance = distance });
                }
            }
            // Hits come back nearest first. Unity gives no order for RaycastNonAlloc results.
            hits.Sort((a, b) => a.distance.CompareTo(b.distance));
            return Fill(hits, results);
        }

        public static int OverlapSphereNonAlloc(Vector3 position, float radius, Collider[] results, int layerMask)
        {
            return OverlapCapsuleNonAlloc(position, position, radius, results, layerMask);
        }

        public static int OverlapCapsuleNonAlloc(Vector3 point0, Vector3 point1, float radius, Collider[] results, int layerMask)
        {
            Vector2 start = Ground(point0);
            Vector2 segment = Ground(point1) - start;
            List<Collider> found = new List<Collider>();
            foreach (Collider collider in Colliders(layerMask))
            {
                Vector2 centre = Ground(collider.transform.position);
                float t = segment.sqrMagnitude < 1e-8f ? 0f
                    : Mathf.Clamp01(((centre - start).x * segment.x + (centre - start).y * segment.y) / segment.sqrMagnitude);
                if ((start + segment * t - centre).magnitude <= radius + Radius(collider))
                {
                    found.Add(collider);
                }
            }
            return Fill(found, results);
        }

        private static IEnumerable<Collider> Colliders(int layerMask)
        {
            foreach (Collider collider in Object.FindObjectsOfType<Collider>())
            {
                if ((layerMask & (1 << collider.gameObject.layer)) != 0)
                {
                    yield return collider;
                }
            }
        }

        private static float Radius(Collider collider) => collider is CapsuleCollider ? ((CapsuleCollider)collider).radius : 0.5f;

        private static Vector2 Ground(Vector3 v) => new Vector2(v.x, v.z);

        private static int Fill<T>(List<T> found, T[] results)
        {
            int count = Math.Min(found.Count, results.Length);
            found.CopyTo(0, results, 0, count);
            return count;
        }

        /// <summary>
        /// Only velocity is applied, with no gravity, drag or collision response, unlike Unity's
        /// Physics.Simulate.
        /// </summary>
        public static void Simulate(float step)
        {
            foreach (Rigidbody body in Object.FindObjectsOfType<Rigidbody>())
            {
                if (!body.isKinematic && body.gameObject.activeInHierarchy)
                {
                    body.transform.position += body.velocity * step;
                }
            }
        }

    }

    // Layer names get numbers in the order first asked for, after Unity's built-in ones and the project's layers that
    // its code compares by number (bullets stop at the skirting, layer 9, and hit players, layer 11).
    public struct LayerMask
    {
        private static readonly List<string> Layers = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "", "Skirting", "", "Player" };

        public int value { get; set; }

        public static int NameToLayer(string layerName)
        {
            // An unknown name is given the next free number. Unity returns -1 for a layer name
            // that is not defined in the project.
            if (!Layers.Contains(layerName) && !string.IsNullOrEmpty(layerName) && Layers.Count < 32)
            {
                Layers.Add(layerName);
            }
            return Layers.IndexOf(layerName);
        }

        public static int GetMask(params string[] layerNames)
        {
            int mask = 0;
            foreach (string layerName in layerNames)
            {
                int layer = NameToLayer(layerName);
                mask |= layer >= 0 ? 1 << layer : 0;
            }
            return mask;
        }

        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
    }

    // Keeps the particles set on it; emits and moves none.
    public sealed class ParticleSystem : Component
    {
        private readonly List<Particle> _particles = new List<Particle>();
        private int _maxParticles = 1000;

        public bool isPlaying { get; private set; }
        public int particleCount => _particles.Count;
        public MainModule main => new MainModule(this);

        public void Play() => isPlaying = true;
        public void Play(bool withChildren) => isPlaying = true;
        public void Stop() => isPlaying = false;
        public void Stop(bool withChildren) => isPlaying = false;

        public void Simulate(float t, bool withChildren)
        {
        }

        public int GetParticles(Particle[] particles)
        {
            int n = Math.Min(particles.Length, _particles.Count);
            _particles.CopyTo(0, particles, 0, n);
            return n;
        }

        public void SetParticles(Particle[] particles, int size)
        {
            _particles.Clear();
            _particles.AddRange(new ArraySegment<Particle>(particles, 0, Math.Min(size, particles.Length)));
        }

        public struct MainModule
        {
            private readonly ParticleSystem _system;

            internal MainModule(ParticleSystem system)
            {
                _system = system;
            }

            public int maxParticles
            {
                get { return _system._maxParticles; }
                set { _system._maxParticles = value; }
            }
        }

        public struct Particle
        {
            public Vector3 position { get; set; }
            public float rotation { get; set; }
            public float remainingLifetime { get; set; }
            public float startLifetime { get; set; }
            public float startSize { get; set; }
            public Color32 startColor { get; set; }
        }
    }

    // The camera is ignored (an overlay canvas): screen points map straight into the rect's local space.
    public static class RectTransformUtility
    {
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            localPoint = rect.InverseTransformPoint(screenPoint);
            return true;
        }

        public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint, Camera cam)
        {
            return rect.rect.Contains(rect.InverseTransformPoint(screenPoint));
        }
    }

    // Android bridge: no Java runtime here, calls do nothing; a static Java object field reads as an (inert) object.
    public sealed class AndroidJavaObject : IDisposable
    {
        public AndroidJavaObject(string className, params object[] args)
        {
        }

        public void Set<T>(string fieldName, T value)
        {
        }

        public void Dispose()
        {
        }
    }

    public sealed class AndroidJavaClass : IDisposable
    {
        public AndroidJavaClass(string className)
        {
        }

        public void CallStatic(string methodName, params object[] args)
        {
        }

        public T GetStatic<T>(string fieldName) => typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(fieldName) : default(T);

        public void Dispose()
        {
        }
    }
}
