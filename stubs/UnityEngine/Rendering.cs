// Plain stand-in for the Unity engine: replaces Renderer, MeshRenderer, TrailRenderer, LineRenderer, Material,
// Sprite, Camera and ParticleSystem. Nothing is drawn; they keep the state the scripts set.
using System;

namespace UnityEngine
{
    public class Material : Object
    {
        public Material() { }
        public Material(Material source) { name = source.name; color = source.color; }
        public Color color { get; set; } = Color.white;
    }

    public class Sprite : Object { }

    public class Renderer : Component
    {
        Material shared;
        [NonSerialized] Material own;
        public bool enabled { get; set; } = true;

        /// <summary>This renderer's own material, copied from the shared one the first time it is asked for.</summary>
        public Material material
        {
            get => own ??= shared != null ? new Material(shared) : new Material();
            set { shared = value; own = value; }
        }
    }

    public class MeshRenderer : Renderer { }
    public class TrailRenderer : Renderer { }

    public class LineRenderer : Renderer
    {
        Vector3[] positions = new Vector3[2];
        public float widthMultiplier { get; set; } = 1;
        public void SetPosition(int index, Vector3 position)
        {
            if (index >= positions.Length) Array.Resize(ref positions, index + 1);
            positions[index] = position;
        }
        public Vector3 GetPosition(int index) => positions[index];
    }

    public class Camera : Behaviour
    {
        const float fieldOfView = 60, aspect = 16f / 9f;

        /// <summary>A viewport point (0..1 across, 0..1 up, z units deep) in world space, for a perspective camera.</summary>
        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            float halfHeight = position.z * (float)Math.Tan(fieldOfView * Math.PI / 360);
            var local = new Vector3((position.x - 0.5f) * 2 * halfHeight * aspect, (position.y - 0.5f) * 2 * halfHeight, position.z);
            return transform.position + transform.rotation * local;
        }
    }

    public sealed class ParticleSystem : Component
    {
        bool emissionEnabled = true;
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
        public EmissionModule emission => new EmissionModule(this);

        public struct EmissionModule
        {
            readonly ParticleSystem system;
            internal EmissionModule(ParticleSystem system) { this.system = system; }
            public bool enabled { get => system.emissionEnabled; set => system.emissionEnabled = value; }
        }
    }
}
