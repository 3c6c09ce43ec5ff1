// Stand-in for the Unity engine, not the engine itself: the components that hold state for the
// scripts in src/. Nothing is drawn or heard; each keeps the values that the scripts read back.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Texture : Object
    {
    }

    public class Material : Object
    {
        Dictionary<string, Color> colors = new Dictionary<string, Color>();
        Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
        Dictionary<string, Vector2> scales = new Dictionary<string, Vector2>();

        public Color color
        {
            get => GetColor("_Color");
            set => SetColor("_Color", value);
        }

        public Vector2 mainTextureOffset
        {
            get => offsets.TryGetValue("_MainTex", out var v) ? v : Vector2.zero;
            set => SetTextureOffset("_MainTex", value);
        }

        public void SetColor(string name, Color value) => colors[name] = value;
        public Color GetColor(string name) => colors.TryGetValue(name, out var c) ? c : new Color(1, 1, 1, 1);
        public void SetTextureOffset(string name, Vector2 value) => offsets[name] = value;
        public void SetTextureScale(string name, Vector2 value) => scales[name] = value;
        public Vector2 GetTextureScale(string name) => scales.TryGetValue(name, out var v) ? v : new Vector2(1, 1);

        internal Material Clone() => new Material
        {
            colors = new Dictionary<string, Color>(colors),
            offsets = new Dictionary<string, Vector2>(offsets),
            scales = new Dictionary<string, Vector2>(scales),
        };
    }

    public class Renderer : Component
    {
        Material own;
        public bool enabled = true;

        // Each renderer has its own material, as Renderer.material gives in Unity.
        public Material material
        {
            get => own ?? (own = new Material());
            set => own = value;
        }

        internal override Component Clone()
        {
            var copy = (Renderer)base.Clone();
            copy.own = own?.Clone();
            return copy;
        }
    }

    public class Mesh : Object
    {
        Vector3[] points = new Vector3[0];

        public Vector3[] vertices
        {
            get => (Vector3[])points.Clone();
            set => points = (Vector3[])value.Clone();
        }

        public void RecalculateNormals()
        {
        }
    }

    public class MeshFilter : Component
    {
        public Mesh mesh = new Mesh();

        internal override Component Clone()
        {
            var copy = (MeshFilter)base.Clone();
            copy.mesh = new Mesh { vertices = mesh.vertices };
            return copy;
        }
    }

    public class AudioSource : Behaviour
    {
        public float volume = 1;
        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class Light : Behaviour
    {
        public float intensity = 1;
    }

    public class ParticleEmitter : Component
    {
        public float minEmission = 50, maxEmission = 50;
    }

    public struct JointSpring
    {
        public float spring, damper, targetPosition;
    }

    public class HingeJoint : Component
    {
        public JointSpring spring;
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool useGravity = true;

        // A mass of 1: the force times the step is added to the velocity.
        public void AddForce(Vector3 force) => velocity += force * Time.deltaTime;
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        // The world box around the eight corners.
        internal (Vector3 min, Vector3 max) Box()
        {
            var corners = Enumerable.Range(0, 8).Select(i => transform.TransformPoint(center + Vector3.Scale(size / 2,
                new Vector3((i & 1) * 2 - 1, (i & 2) - 1, (i & 4) / 2 - 1)))).ToList();
            return (new Vector3(corners.Min(c => c.x), corners.Min(c => c.y), corners.Min(c => c.z)),
                new Vector3(corners.Max(c => c.x), corners.Max(c => c.y), corners.Max(c => c.z)));
        }
    }

    public class AnimationClip : Object
    {
        public float length;
    }

    public class AnimationState
    {
        public float time, speed = 1, length;
        public bool enabled;
    }

    // States play, blend and cross-fade at once: no weights, no fading, no end.
    public class Animation : Behaviour
    {
        Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        public AnimationClip clip;

        public AnimationState this[string name] => states.TryGetValue(name, out var s) ? s : null;

        public void AddClip(AnimationClip clip, string newName) => states[newName] = new AnimationState { length = clip.length };

        // Play and CrossFade stop the other states and rewind them; a state that goes on playing is not rewound.
        public void Play(string name)
        {
            foreach (var s in states)
            {
                s.Value.enabled = s.Key == name;
                if (!s.Value.enabled)
                    s.Value.time = 0;
            }
        }

        public void CrossFade(string name, float fadeLength) => Play(name);
        public void Blend(string name, float targetWeight, float fadeLength) => states[name].enabled = true;
        public bool IsPlaying(string name) => this[name]?.enabled == true;

        internal void Advance()
        {
            foreach (var s in states.Values.Where(s => s.enabled))
                s.time += Time.deltaTime * s.speed;
        }

        internal override Component Clone()
        {
            var copy = (Animation)base.Clone();
            copy.states = states.ToDictionary(s => s.Key, s => new AnimationState { time = s.Value.time, speed = s.Value.speed, length = s.Value.length, enabled = s.Value.enabled });
            return copy;
        }
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;

        public static Camera main => GameObject.FindWithTag("MainCamera")?.GetComponent<Camera>();

        // Orthographic: the screen's height spans twice orthographicSize.
        public Ray ScreenPointToRay(Vector3 position)
        {
            float scale = 2 * orthographicSize / Screen.height;
            var offset = new Vector3((position.x - Screen.width / 2f) * scale, (position.y - Screen.height / 2f) * scale, 0);
            return new Ray(transform.position + transform.rotation * offset, transform.forward);
        }
    }
}
