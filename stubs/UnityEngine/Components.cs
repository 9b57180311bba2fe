// A stand-in for Unity (not the engine): the built-in components. No physics solver, no sound and
// no drawing: what each member does is kept as state. See shared/ENGINE.md, sections 4 and 6.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode
    {
        Force,
        VelocityChange
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }
        public bool isKinematic { get; set; }
        // An inspector value: each physics step scales the velocity by 1 / (1 + step x drag).
        public float drag;

        // Every body weighs 1 here.
        public void AddForce(Vector3 force, ForceMode mode)
        {
            velocity += mode == ForceMode.VelocityChange ? force : force * Time.fixedDeltaTime;
        }
    }

    public abstract class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;

        // Contacts are found by a sphere test around the object's position.
        internal abstract float Radius { get; }

        internal float Scale
        {
            get { Vector3 s = transform.localScale; return Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z))); }
        }
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
        internal override float Radius { get { return radius * Scale; } }
    }

    public class CapsuleCollider : Collider
    {
        public float radius = 0.5f;
        internal override float Radius { get { return radius * Scale; } }
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
        internal override float Radius { get { return Math.Max(size.x, Math.Max(size.y, size.z)) / 2 * Scale; } }
    }

    public class Collision
    {
        internal Collision(GameObject other)
        {
            gameObject = other;
        }

        public GameObject gameObject { get; private set; }
    }

    public class Animator : Behaviour
    {
        Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void SetBool(string name, bool value)
        {
            bools[name] = value;
        }

        public bool GetBool(string name)
        {
            return bools.TryGetValue(name, out bool value) && value;
        }

        internal override void Copied()
        {
            bools = new Dictionary<string, bool>(bools);
        }
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        float level = 1f;

        public AudioClip clip { get; set; }
        public bool isPlaying { get; private set; }
        /// <summary>How many times PlayOneShot was called; for the host.</summary>
        public int oneShots { get; private set; }

        public float volume
        {
            get { return level; }
            set { level = Mathf.Clamp(value, 0f, 1f); }
        }

        public void Play()
        {
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }

        public void PlayOneShot(AudioClip clip)
        {
            oneShots++;
        }
    }

    public class Material
    {
        readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();

        public Color color { get; set; } = new Color(1, 1, 1, 1);

        public void SetTextureOffset(string name, Vector2 value)
        {
            offsets[name] = value;
        }

        public Vector2 GetTextureOffset(string name)
        {
            return offsets.TryGetValue(name, out Vector2 value) ? value : new Vector2(0, 0);
        }

        internal Material Copy()
        {
            var copy = new Material { color = color };
            foreach (var pair in offsets)
            {
                copy.offsets[pair.Key] = pair.Value;
            }
            return copy;
        }
    }

    public class Renderer : Component
    {
        public Material material { get; set; } = new Material();

        internal override void Copied()
        {
            material = material.Copy();
        }
    }

    public class Camera : Behaviour
    {
        public static Camera main
        {
            get
            {
                return Engine.objects.Where(o => o.activeInHierarchy && o.CompareTag("MainCamera"))
                    .Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);
            }
        }
    }

    public class MovieTexture : Object
    {
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
        }
    }
}
