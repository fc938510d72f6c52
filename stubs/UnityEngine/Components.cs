// Stand-in for Unity's built-in components (colliders, CharacterController, Animation, audio,
// Camera, renderers, particles) and their assets: plain state, with the little behaviour that
// the game needs. No rendering and no physics beyond triggers and the ground plane y = 0.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public abstract class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;

        /// <summary>The box in world axes.</summary>
        internal abstract void GetBounds(out Vector3 min, out Vector3 max);
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        internal override void GetBounds(out Vector3 min, out Vector3 max)
        {
            Quaternion rotation = transform.rotation;
            Vector3 position = transform.position;
            min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
            max = -min;
            for (int i = 0; i < 8; i++)
            {
                Vector3 corner = new Vector3((i & 1) == 0 ? -0.5f : 0.5f, (i & 2) == 0 ? -0.5f : 0.5f, (i & 4) == 0 ? -0.5f : 0.5f);
                // The corners are scaled by size only, so the transform's scale is not applied,
                // unlike Unity, where a BoxCollider's world bounds also grow with the object's
                // lossy scale.
                Vector3 p = position + rotation * (center + new Vector3(corner.x * size.x, corner.y * size.y, corner.z * size.z));
                min = new Vector3(Math.Min(min.x, p.x), Math.Min(min.y, p.y), Math.Min(min.z, p.z));
                max = new Vector3(Math.Max(max.x, p.x), Math.Max(max.y, p.y), Math.Max(max.z, p.z));
            }
        }
    }

    /// <summary>A box 0.8 wide and 1.8 high with its pivot at its feet.</summary>
    public class CharacterController : Collider
    {
        Vector3 m_Velocity;

        public Vector3 velocity { get { return m_Velocity; } }

        internal override void GetBounds(out Vector3 min, out Vector3 max)
        {
            Vector3 p = transform.position;
            min = p + new Vector3(-0.4f, 0, -0.4f);
            max = p + new Vector3(0.4f, 1.8f, 0.4f);
        }

        /// <summary>Moves the transform; stops at the ground plane y = 0 and reports Below there.</summary>
        public CollisionFlags Move(Vector3 motion)
        {
            Vector3 before = transform.position;
            Vector3 after = before + motion;
            CollisionFlags flags = CollisionFlags.None;
            if (after.y <= 0)
            {
                after.y = 0;
                flags = CollisionFlags.Below;
            }
            transform.position = after;
            m_Velocity = Time.deltaTime > 0 ? (after - before) / Time.deltaTime : Vector3.zero;
            return flags;
        }
    }

    public sealed class AnimationEvent
    {
        public float time;
        public string functionName;
    }

    public class AnimationClip : Object
    {
        public float length;
        internal readonly List<AnimationEvent> m_Events = new List<AnimationEvent>();

        public void AddEvent(AnimationEvent evt)
        {
            m_Events.Add(evt);
        }
    }

    public sealed class AnimationState
    {
        internal AnimationClip m_Clip;
        internal float m_Time;
        /// <summary>Whether the clip is playing.</summary>
        public bool enabled;
        public float speed = 1;
        public WrapMode wrapMode;

        public float length { get { return m_Clip.length; } }
    }

    /// <summary>Plays clips by name; a clip's events go to the object as messages when the clip
    /// passes their time.</summary>
    public class Animation : Behaviour
    {
        [SerializeField]
        List<AnimationClip> m_Clips = new List<AnimationClip>();
        [SerializeField]
        WrapMode m_WrapMode;
        Dictionary<string, AnimationState> m_States;

        public void AddClip(AnimationClip clip, string newName)
        {
            clip.name = newName;
            m_Clips.Add(clip);
        }

        public AnimationClip GetClip(string name)
        {
            return m_Clips.Find(c => c.name == name);
        }

        Dictionary<string, AnimationState> States
        {
            get
            {
                if (m_States == null)
                {
                    m_States = new Dictionary<string, AnimationState>();
                    foreach (AnimationClip clip in m_Clips)
                        m_States[clip.name] = new AnimationState { m_Clip = clip, wrapMode = m_WrapMode };
                }
                return m_States;
            }
        }

        public AnimationState this[string name]
        {
            get
            {
                AnimationState state;
                return States.TryGetValue(name, out state) ? state : null;
            }
        }

        public WrapMode wrapMode
        {
            get { return m_WrapMode; }
            set
            {
                m_WrapMode = value;
                foreach (AnimationState state in States.Values)
                    state.wrapMode = value;
            }
        }

        public bool isPlaying
        {
            get
            {
                foreach (AnimationState state in States.Values)
                    if (state.enabled)
                        return true;
                return false;
            }
        }

        /// <summary>Plays the first clip.</summary>
        public void Play()
        {
            if (m_Clips.Count > 0)
                Play(m_Clips[0].name);
        }

        /// <summary>Stops the other clips; a clip already playing goes on without rewinding.</summary>
        public void Play(string name)
        {
            AnimationState state = this[name];
            if (state == null)
            {
                Debug.LogError("Animation: no clip named " + name + " to play");
                return;
            }
            foreach (AnimationState other in States.Values)
                if (other != state)
                    other.enabled = false;
            if (!state.enabled)
            {
                state.enabled = true;
                state.m_Time = state.speed < 0 ? state.length : 0;
            }
        }

        /// <summary>
        /// Switches at once with no blending, unlike Unity, whose CrossFade fades from the playing
        /// clips to this one over a default of 0.3 seconds.
        /// </summary>
        public void CrossFade(string name)
        {
            Play(name);
        }

        public void Stop()
        {
            foreach (AnimationState state in States.Values)
            {
                state.enabled = false;
                state.m_Time = 0;
            }
        }

        internal void Step(float deltaTime)
        {
            foreach (AnimationState state in States.Values)
            {
                if (!state.enabled)
                    continue;
                float from = state.m_Time;
                float to = from + deltaTime * state.speed;
                float length = state.length;
                // Only Loop wraps. Every other mode stops the clip at its end, so PingPong does
                // not play back and ClampForever does not keep the clip playing, as they would in
                // Unity.
                bool loop = state.wrapMode == WrapMode.Loop && length > 0;
                if (loop)
                {
                    state.m_Time = ((to % length) + length) % length;
                }
                else if (to >= length || to <= 0)
                {
                    state.m_Time = Math.Max(0, Math.Min(length, to));
                    state.enabled = false;
                }
                else
                {
                    state.m_Time = to;
                }
                foreach (AnimationEvent evt in state.m_Clip.m_Events)
                    if (deltaTime * state.speed > 0 && (evt.time > from && evt.time <= to || loop && evt.time <= to - length))
                        gameObject.SendMessage(evt.functionName);
            }
        }
    }

    public class AudioClip : Object
    {
    }

    /// <summary>Each play prints one line naming the source's object and the clip.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        bool m_Playing;

        /// <summary>
        /// Stays true from Play until Pause, because the stub never reaches a clip's end, unlike
        /// Unity, where isPlaying turns false once a non-looping clip has finished.
        /// </summary>
        public bool isPlaying { get { return m_Playing; } }

        public void Play()
        {
            m_Playing = true;
            Print(clip);
        }

        public void Pause()
        {
            m_Playing = false;
        }

        public void PlayOneShot(AudioClip clip)
        {
            Print(clip);
        }

        void Print(AudioClip played)
        {
            Console.WriteLine("Sound: " + gameObject.name + " plays " + (played ? played.name : "nothing") + " at volume " + volume);
        }
    }

    /// <summary>Camera.main and Camera.mainCamera are the camera of the active "Main Camera".</summary>
    public class Camera : Behaviour
    {
        public static Camera main
        {
            get
            {
                // The camera is found by object name, unlike Unity, which returns the first
                // enabled camera tagged MainCamera whatever its object is called.
                GameObject go = GameObject.Find("Main Camera");
                return go != null ? go.GetComponent<Camera>() : null;
            }
        }

        public static Camera mainCamera { get { return main; } }
    }

    public class Material : Object
    {
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material;
    }

    public class MeshRenderer : Renderer
    {
    }

    public class ParticleSystem : Component
    {
        public float emissionRate;
        public bool enableEmission = true;
    }
}
