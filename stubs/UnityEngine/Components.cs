// Stand-in for the Unity engine: physics, animation, sound, rendering and UI components, which keep what
// they are told so that the host can show it.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    // Moves by the forces of each step, slowed by drag; no rotation.
    public class Rigidbody : Component
    {
        public float mass = 1;
        public float drag;
        public float angularDrag = 0.05f;
        public bool isKinematic;
        public Vector3 velocity;
        Vector3 force;

        /// <summary>
        /// The position argument is ignored in this stub, so forces only push the body. In Unity, a
        /// force applied away from the centre of mass also turns it.
        /// </summary>
        public void AddForceAtPosition(Vector3 force, Vector3 position) => this.force += force;

        internal void Step(float dt)
        {
            if (!isKinematic)
            {
                velocity = (velocity + force / mass * dt) * Math.Max(0, 1 - drag * dt);
                transform.position += velocity * dt;
            }
            force = Vector3.zero;
        }
    }

    // A sphere around the object's position.
    public class Collider : Component
    {
        public float radius = 0.5f;
        public bool isTrigger;
    }

    // Keeps its connected body; the joint is not solved.
    public class ConfigurableJoint : Component
    {
        public Rigidbody connectedBody;
    }

    public class Animator : Component
    {
        public string state;
        public Dictionary<string, float> floats = new Dictionary<string, float>();
        public Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void Play(string stateName) => state = stateName;
        public void SetFloat(string name, float value) => floats[name] = value;
        public void SetBool(string name, bool value) => bools[name] = value;
    }

    public class AudioClip : Object
    {
        public float length = 1;

        public AudioClip(string name) => this.name = name;
    }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public float volume = 1;
        public List<string> played = new List<string>();

        float end;

        public bool isPlaying => Time.time < end;

        public void Play()
        {
            played.Add(clip.name);
            end = Time.time + clip.length;
        }
        public void PlayOneShot(AudioClip clip) => played.Add(clip.name);
    }

    public class Material
    {
        public Color color;
        public Dictionary<string, Color> colors = new Dictionary<string, Color>();

        public void SetColor(string name, Color value) => colors[name] = value;
    }

    public class Renderer : Component
    {
        public Material material = new Material();
    }

    public class LineRenderer : Renderer
    {
        public Vector3[] positions = new Vector3[0];

        public int positionCount
        {
            get => positions.Length;
            set => Array.Resize(ref positions, value);
        }

        public void SetPosition(int index, Vector3 position) => positions[index] = position;
    }

    public class Light : Component
    {
        public float intensity = 1;
    }

    public class ParticleSystem : Component
    {
        public bool isEmitting;

        public EmissionModule emission => new EmissionModule { system = this };

        // A copy that writes through to its system.
        public struct EmissionModule
        {
            internal ParticleSystem system;

            public bool enabled
            {
                get => system.isEmitting;
                set => system.isEmitting = value;
            }
        }
    }
}

namespace UnityEngine.UI
{
    public class Image : Component
    {
        public float fillAmount;
    }
}
