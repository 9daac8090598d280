// Stand-in for the Unity components and assets that the scripts use: Rigidbody, Collider,
// Collision, Animator, AudioSource, Material and Sprite.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum ForceMode
    {
        VelocityChange
    }

    /// <summary>
    /// A physics body: kinematic bodies are frozen; a velocity change adds to its velocity.
    /// </summary>
    public class Rigidbody : Component
    {
        public bool isKinematic { get; set; }
        public Vector3 velocity { get; set; }

        public void AddForce(Vector3 force, ForceMode mode)
        {
            velocity += force;
        }
    }

    /// <summary>
    /// A collider; its tag is its object's.
    /// </summary>
    public class Collider : Component
    {
    }

    /// <summary>
    /// What a collision hit, as the host delivers it to OnCollisionEnter.
    /// </summary>
    public class Collision
    {
        public GameObject gameObject { get; }

        public Collision(GameObject other)
        {
            gameObject = other;
        }
    }

    /// <summary>
    /// An animation controller's parameters.
    /// </summary>
    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void SetBool(string name, bool value)
        {
            bools[name] = value;
        }

        public bool GetBool(string name)
        {
            return bools.TryGetValue(name, out bool value) && value;
        }
    }

    /// <summary>
    /// A sound: Play starts it; enabling a source that plays on awake starts it and disabling stops
    /// it.
    /// </summary>
    public class AudioSource : Behaviour
    {
        bool on = true;
        public bool playOnAwake = true;
        public bool isPlaying { get; private set; }

        public override bool enabled
        {
            get => on;
            set
            {
                isPlaying = value && (isPlaying || playOnAwake);
                on = value;
            }
        }

        public void Play()
        {
            isPlaying = true;
        }
    }

    public class Material : Object
    {
    }

    public class Sprite : Object
    {
    }
}
