// Stand-in for Unity's API: the engine components that hold data for src/ (physics bodies,
// animator, renderers, audio, colliders, text mesh). Not Unity: no physics solver, renderer,
// animation playback or sound; they keep the state that the scripts set and read.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        /// <summary>The host's loop moves the body by it every physics step.</summary>
        public Vector2 velocity { get; set; }
    }

    public enum ForceMode { Acceleration }

    public class Rigidbody : Component
    {
        public float maxAngularVelocity { get; set; } = 7;
        public Vector3 angularVelocity { get; set; }

        /// <summary>An angular acceleration along the body's own axes, over one step, within maxAngularVelocity.</summary>
        public void AddRelativeTorque(Vector3 torque, ForceMode mode)
        {
            var w = angularVelocity + transform.rotation * torque * Time.deltaTime;
            angularVelocity = w.magnitude > maxAngularVelocity ? w * (maxAngularVelocity / w.magnitude) : w;
        }
    }

    public class RuntimeAnimatorController : Object { }

    public class Animator : Behaviour
    {
        string m_State = "";
        readonly Dictionary<string, bool> parameters = new Dictionary<string, bool>();

        public RuntimeAnimatorController runtimeAnimatorController { get; set; }

        public void Play(string stateName) => m_State = stateName;
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo(m_State);
        public void SetBool(string name, bool value) => parameters[name] = value;
        public bool GetBool(string name) => parameters.TryGetValue(name, out var value) && value;

        /// <summary>A set trigger reads true through GetBool, as in Unity.</summary>
        public void SetTrigger(string name) => parameters[name] = true;
    }

    public struct AnimatorStateInfo
    {
        readonly string state;
        internal AnimatorStateInfo(string state) { this.state = state; }
        public bool IsName(string name) => name == state;
    }

    public class Sprite : Object { }

    public class Shader : Object
    {
        static readonly Dictionary<string, int> ids = new Dictionary<string, int>();

        public static int PropertyToID(string name)
        {
            if (!ids.TryGetValue(name, out var id)) ids[name] = id = ids.Count + 1;
            return id;
        }
    }

    public class Material : Object
    {
        readonly Dictionary<int, float> floats = new Dictionary<int, float>();
        public void SetFloat(int nameID, float value) => floats[nameID] = value;
        public float GetFloat(int nameID) => floats.TryGetValue(nameID, out var value) ? value : 0;
    }

    public class Renderer : Component
    {
        Material m_Material;
        public Material material => m_Material ?? (m_Material = new Material());
    }

    public class SpriteRenderer : Renderer
    {
        public Color color { get; set; } = Color.white;
        public Sprite sprite { get; set; }
        public bool flipX { get; set; }
    }

    public class AudioClip : Object
    {
        public float length { get; private set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, length = (float)lengthSamples / frequency };
        }
    }

    public class AudioSource : Behaviour
    {
        double m_PlayingUntil = -1;
        float m_Volume = 1;

        public AudioClip clip { get; set; }
        public float volume { get => m_Volume; set => m_Volume = Mathf.Clamp(value, 0, 1); }
        public bool isPlaying => Host.now < m_PlayingUntil;

        /// <summary>Host-only: the clip that Play or PlayOneShot last started.</summary>
        public AudioClip lastPlayed { get; private set; }

        public void Play() => Start(clip);
        public void PlayOneShot(AudioClip clip) => Start(clip);

        void Start(AudioClip played)
        {
            lastPlayed = played;
            m_PlayingUntil = Math.Max(m_PlayingUntil, Host.now + (played ? played.length : 0));
        }
    }

    public class Collider2D : Behaviour { }

    public class BoxCollider2D : Collider2D { }

    public class Collision2D
    {
        public GameObject gameObject { get; internal set; }
    }

    public class Font : Object { }

    public class TextMesh : Component
    {
        public Font font { get; set; }
    }
}
