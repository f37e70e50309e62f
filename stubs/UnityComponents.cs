// Stand-in for Unity's built-in components and assets (UnityEngine): camera, renderers, particles, physics and audio.
using System;
using System.Linq;

namespace UnityEngine
{
    public class Material : Object
    {
        public Color color = Color.white;
        public int renderQueue = 2000;
        public Material(string name) { this.name = name; }
        public Material(Material source) { name = source.name; color = source.color; renderQueue = source.renderQueue; }
    }

    public class Texture : Object { }

    public class Sprite : Object { }

    public class Camera : Behaviour
    {
        public static Camera main;
        public float fieldOfView = 60f;
        public float aspect { get { return (float)Screen.width / Screen.height; } }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float halfHeight = position.z * (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2f);
            Vector3 local = new Vector3((position.x / Screen.width * 2f - 1f) * halfHeight * aspect,
                (position.y / Screen.height * 2f - 1f) * halfHeight, position.z);
            return transform.position + transform.rotation * local;
        }
    }

    public class Renderer : Behaviour
    {
        /// <summary>
        /// Unlike Unity, where Renderer.material hands each renderer its own material instance, a
        /// Material here is shared by every renderer holding it.
        /// </summary>
        public Material material;
        public Rendering.ShadowCastingMode shadowCastingMode;
    }

    public class MeshRenderer : Renderer { }

    public class ParticleSystemRenderer : Renderer { }

    public class TrailRenderer : Renderer
    {
        public void Clear() { }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class ParticleSystem : Component
    {
        public class MainModule { public Color startColor; }

        public MainModule main = new MainModule();
        /// <summary>
        /// Play does nothing here, while Unity starts the emission.
        /// </summary>
        public void Play() { }
        public void Stop() { }
    }

    public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public Vector3 angularVelocity;
        public bool isKinematic;
        public bool useGravity = true;
        Vector3 acceleration;

        public Vector3 position { get { return transform.position; } set { transform.position = value; } }
        public void ResetInertiaTensor() { }
        /// <summary>
        /// Unlike Unity, the mode and the mass are ignored here: each force is simply added as
        /// acceleration for one Simulate step.
        /// </summary>
        public void AddForce(Vector3 force, ForceMode mode) { acceleration += force; }

        internal void Simulate(float dt)
        {
            if (!isKinematic)
            {
                velocity += (acceleration + (useGravity ? new Vector3(0f, -9.81f, 0f) : Vector3.zero)) * dt;
                transform.position += velocity * dt;
            }
            acceleration = Vector3.zero;
        }
    }

    public class Collider : Behaviour
    {
        public bool isTrigger;
    }

    public class Collision
    {
        public GameObject gameObject;
        public Vector3 relativeVelocity;
    }

    public static class Physics
    {
        public static bool CheckSphere(Vector3 position, float radius, int layerMask)
        {
            return Engine.All<Collider>().Any(c => c.enabled && (layerMask & (1 << c.gameObject.layer)) != 0
                && Vector3.Distance(c.transform.position, position) < radius);
        }
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;

        public void PlayOneShot(AudioClip clip, float volume = 1f) { Console.WriteLine("Sound: " + clip?.name); }
        public void Play() { Console.WriteLine("Music: " + clip?.name); }
        public void Stop() { }
    }
}

namespace UnityEngine.Rendering
{
    public enum ShadowCastingMode { Off, On }
}
