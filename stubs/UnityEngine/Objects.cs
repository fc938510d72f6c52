// Stand-in for Unity's object model (Object, GameObject, Component, Behaviour, MonoBehaviour,
// Transform): plain C# with the members that the game's scripts call. Active flags work as in
// Unity 3, where each object has its own flag and SetActiveRecursively sets a whole branch.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        string m_Name = "";
        internal bool m_Destroyed;

        public virtual string name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }

        static bool IsNull(Object o)
        {
            return ReferenceEquals(o, null) || o.m_Destroyed;
        }

        /// <summary>As in Unity, a destroyed object equals null.</summary>
        public static bool operator ==(Object a, Object b)
        {
            if (IsNull(a) || IsNull(b))
                return IsNull(a) && IsNull(b);
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object o)
        {
            return !IsNull(o);
        }

        public override bool Equals(object other)
        {
            return ReferenceEquals(this, other);
        }

        public override int GetHashCode()
        {
            return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
        }

        /// <summary>The components of the type on active objects in the scene.</summary>
        public static Object[] FindObjectsOfType(Type type)
        {
            List<Object> found = new List<Object>();
            foreach (Component c in Engine.s_Components)
                if (type.IsInstanceOfType(c) && Engine.IsLive(c.gameObject))
                    found.Add(c);
            return found.ToArray();
        }

        public static Object Instantiate(Object original)
        {
            // Only a GameObject can be cloned here: any other Object fails the cast and throws,
            // while Unity also clones components and assets.
            return Engine.Clone((GameObject)original);
        }

        /// <summary>Takes effect at the end of the frame.</summary>
        public static void Destroy(Object obj)
        {
            Engine.Destroy(obj);
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_Components = new List<Component>();
        internal bool m_Active = true;
        internal bool m_Prefab;
        readonly Transform m_Transform;

        public GameObject(string name)
        {
            this.name = name;
            m_Transform = new Transform();
            Attach(m_Transform);
            Engine.s_Objects.Add(this);
        }

        public Transform transform { get { return m_Transform; } }
        public Animation animation { get { return GetComponent<Animation>(); } }
        public AudioSource audio { get { return GetComponent<AudioSource>(); } }

        public bool active
        {
            get { return m_Active; }
            set { Engine.SetActive(this, value); }
        }

        /// <summary>Whether the object belongs to the scene: not destroyed, and not part of a prefab.</summary>
        internal bool InScene
        {
            get
            {
                Transform t = m_Transform;
                while (t.m_Parent != null)
                    t = t.m_Parent;
                return !m_Destroyed && !t.gameObject.m_Prefab;
            }
        }

        internal void Attach(Component component)
        {
            component.m_GameObject = this;
            m_Components.Add(component);
            Engine.s_Components.Add(component);
        }

        public void SetActiveRecursively(bool state)
        {
            active = state;
            foreach (Transform child in m_Transform)
                child.gameObject.SetActiveRecursively(state);
        }

        /// <summary>
        /// The name must match whole; Unity also reads a name containing '/' as a path through the
        /// hierarchy.
        /// </summary>
        public static GameObject Find(string name)
        {
            foreach (GameObject go in Engine.s_Objects)
                if (go.m_Active && go.name == name && go.InScene)
                    return go;
            return null;
        }

        public T GetComponent<T>() where T : Component
        {
            foreach (Component c in m_Components)
                if (c is T && !c.m_Destroyed)
                    return (T)c;
            return null;
        }

        /// <summary>This object's and its active descendants' components.</summary>
        public T[] GetComponentsInChildren<T>() where T : Component
        {
            List<T> found = new List<T>();
            Collect(this, found);
            return found.ToArray();
        }

        static void Collect<T>(GameObject go, List<T> found) where T : Component
        {
            if (!go.m_Active)
                return;
            foreach (Component c in go.m_Components)
                if (c is T && !c.m_Destroyed)
                    found.Add((T)c);
            foreach (Transform child in go.transform)
                Collect(child.gameObject, found);
        }

        /// <summary>Awake and OnEnable run at once when the object is live in a loaded scene.</summary>
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            Attach(component);
            MonoBehaviour behaviour = component as MonoBehaviour;
            if (behaviour != null && Engine.IsLive(this))
                Engine.Wake(behaviour);
            return component;
        }

        public void SendMessage(string methodName)
        {
            Engine.SendMessage(this, methodName, null, false, SendMessageOptions.RequireReceiver);
        }

        public void SendMessage(string methodName, object value)
        {
            Engine.SendMessage(this, methodName, value, true, SendMessageOptions.RequireReceiver);
        }

        public void SendMessage(string methodName, SendMessageOptions options)
        {
            Engine.SendMessage(this, methodName, null, false, options);
        }
    }

    public class Component : Object
    {
        internal GameObject m_GameObject;

        public GameObject gameObject { get { return m_GameObject; } }
        public Transform transform { get { return m_GameObject.transform; } }
        public Animation animation { get { return m_GameObject.animation; } }
        public AudioSource audio { get { return m_GameObject.audio; } }

        public override string name
        {
            get { return m_GameObject.name; }
            set { m_GameObject.name = value; }
        }

        public T GetComponent<T>() where T : Component
        {
            return m_GameObject.GetComponent<T>();
        }
    }

    public class Behaviour : Component
    {
        [SerializeField]
        bool m_Enabled = true;

        public bool enabled
        {
            get { return m_Enabled; }
            set
            {
                if (m_Enabled == value)
                    return;
                m_Enabled = value;
                MonoBehaviour behaviour = this as MonoBehaviour;
                if (behaviour != null && behaviour.m_Awoken && Engine.IsLive(gameObject))
                    Engine.Invoke(behaviour, value ? "OnEnable" : "OnDisable");
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool m_Awoken;
        internal bool m_Started;

        /// <summary>Runs the routine to its first yield at once; the frame resumes it.</summary>
        public void StartCoroutine(IEnumerator routine)
        {
            // Unity returns a Coroutine that can be yielded on or stopped; this stub returns
            // nothing.
            Engine.StartCoroutine(this, routine);
        }
    }

    /// <summary>World position and rotation go through the parents; scale is left out of them.</summary>
    public sealed class Transform : Component, IEnumerable
    {
        internal Transform m_Parent;
        internal readonly List<Transform> m_Children = new List<Transform>();
        Quaternion m_LocalRotation = Quaternion.identity;

        internal Transform()
        {
            localScale = Vector3.one;
        }

        public Vector3 localPosition { get; set; }
        public Vector3 localScale { get; set; }

        public Quaternion localRotation
        {
            get { return m_LocalRotation; }
            set { m_LocalRotation = value.Normalized(); }
        }

        public Vector3 position
        {
            get { return m_Parent == null ? localPosition : m_Parent.rotation * localPosition + m_Parent.position; }
            set { localPosition = m_Parent == null ? value : Quaternion.Inverse(m_Parent.rotation) * (value - m_Parent.position); }
        }

        public Quaternion rotation
        {
            get { return m_Parent == null ? localRotation : m_Parent.rotation * localRotation; }
            set { localRotation = m_Parent == null ? value : Quaternion.Inverse(m_Parent.rotation) * value; }
        }

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
        }

        /// <summary>Setting the parent keeps the world position and rotation.</summary>
        public Transform parent
        {
            get { return m_Parent; }
            set
            {
                Vector3 worldPosition = position;
                Quaternion worldRotation = rotation;
                if (m_Parent != null)
                    m_Parent.m_Children.Remove(this);
                m_Parent = value;
                if (value != null)
                    value.m_Children.Add(this);
                position = worldPosition;
                rotation = worldRotation;
            }
        }

        public Vector3 TransformDirection(Vector3 direction)
        {
            return rotation * direction;
        }

        public void LookAt(Transform target)
        {
            Vector3 d = target.position - position;
            if (d.sqrMagnitude > 0)
                rotation = Quaternion.LookRotation(d);
        }

        /// <summary>
        /// relativeTo is ignored and the move is always along world axes; World is the only Space
        /// value here, and Unity moves the same way for it.
        /// </summary>
        public void Translate(Vector3 translation, Space relativeTo)
        {
            position = position + translation;
        }

        /// <summary>
        /// Only direct children are searched, by whole name; Unity also accepts a '/'-separated
        /// path to a deeper child.
        /// </summary>
        public Transform FindChild(string name)
        {
            foreach (Transform child in m_Children)
                if (child.name == name)
                    return child;
            return null;
        }

        public IEnumerator GetEnumerator()
        {
            return m_Children.ToArray().GetEnumerator();
        }
    }
}
