// Stand-in for the Unity player loop. Not Unity's API: the host (the example and the tests) calls
// it to load the scene it built, to run frames and to reset between tests. It also holds
// Instantiate's copy, Destroy, SendMessage, coroutines and the trigger checks.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

// Unity's serializer reads the [Serializable] and [NonSerialized] flags, which .NET calls obsolete.
#pragma warning disable SYSLIB0050

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> s_Objects = new List<GameObject>();
        internal static readonly List<Component> s_Components = new List<Component>();
        internal static readonly Dictionary<string, Object> s_Resources = new Dictionary<string, Object>();
        internal static string s_PrefsFile;
        static readonly List<Routine> s_Routines = new List<Routine>();
        static readonly List<Object> s_ToDestroy = new List<Object>();
        static readonly HashSet<(Collider, Collider)> s_Touching = new HashSet<(Collider, Collider)>();
        static readonly Dictionary<(Type, string), MethodInfo[]> s_Methods = new Dictionary<(Type, string), MethodInfo[]>();
        static bool s_Loaded;

        /// <summary>Set by Application.Quit.</summary>
        public static bool QuitRequested { get; internal set; }

        sealed class Routine
        {
            public MonoBehaviour Owner;
            public IEnumerator Body;
            public double ResumeTime;
            public int ResumeFrame;
        }

        /// <summary>Empties the scene, time, prefs, input and the random seed.</summary>
        public static void Reset(int seed)
        {
            s_Objects.Clear();
            s_Components.Clear();
            s_Resources.Clear();
            s_Routines.Clear();
            s_ToDestroy.Clear();
            s_Touching.Clear();
            s_Loaded = false;
            s_PrefsFile = null;
            PlayerPrefs.s_Values.Clear();
            QuitRequested = false;
            Time.s_Time = 0;
            Time.deltaTime = 0;
            Time.frameCount = 0;
            Time.timeScale = 1;
            Random.seed = seed;
            Input.acceleration = Vector3.zero;
            FingerGestures.Reset();
        }

        /// <summary>A new object kept out of the scene, with its children: no callbacks, not found by Find.</summary>
        public static GameObject Prefab(string name)
        {
            GameObject go = new GameObject(name);
            go.m_Prefab = true;
            return go;
        }

        /// <summary>What Resources.Load(path) returns.</summary>
        public static void AddResource(string path, Object asset)
        {
            s_Resources[path] = asset;
        }

        /// <summary>Keeps PlayerPrefs in this file: read now, written by PlayerPrefs.Save.</summary>
        public static void UsePrefsFile(string path)
        {
            s_PrefsFile = path;
            if (!File.Exists(path))
                return;
            foreach (string line in File.ReadAllLines(path))
            {
                int tab = line.IndexOf('\t');
                if (tab > 0)
                    PlayerPrefs.s_Values[line.Substring(0, tab)] = line.Substring(tab + 1);
            }
        }

        /// <summary>Loads the scene that the host built: Awake and OnEnable for every active object.</summary>
        public static void Load()
        {
            s_Loaded = true;
            foreach (GameObject go in s_Objects.ToArray())
                if (IsLive(go))
                    WakeAll(go);
        }

        /// <summary>One frame of the given length; game time is scaled by Time.timeScale.</summary>
        public static void Frame(float seconds)
        {
            Time.deltaTime = seconds * Time.timeScale;
            Time.s_Time += Time.deltaTime;
            Time.frameCount++;
            Component[] all = s_Components.ToArray();
            foreach (Component c in all)
            {
                MonoBehaviour b = c as MonoBehaviour;
                if (b != null && b.m_Awoken && !b.m_Started && Runs(b))
                {
                    b.m_Started = true;
                    Invoke(b, "Start");
                }
            }
            foreach (Component c in all)
            {
                MonoBehaviour b = c as MonoBehaviour;
                if (b != null && b.m_Started && Runs(b))
                    Invoke(b, "Update");
            }
            // Deactivating an object or destroying its owner has already dropped a routine.
            foreach (Routine r in s_Routines.ToArray())
                if (Time.frameCount >= r.ResumeFrame && Time.s_Time >= r.ResumeTime && !Step(r))
                    s_Routines.Remove(r);
            foreach (Component c in all)
            {
                MonoBehaviour b = c as MonoBehaviour;
                if (b != null && b.m_Started && Runs(b))
                    Invoke(b, "LateUpdate");
            }
            // Animations, and so their events, advance here after LateUpdate, whereas Unity
            // updates legacy animation between Update and LateUpdate.
            foreach (Component c in all)
            {
                Animation a = c as Animation;
                if (a != null && !a.m_Destroyed && IsLive(a.gameObject))
                    a.Step(Time.deltaTime);
            }
            // Triggers are checked at the end of the frame, after every script has moved, while
            // Unity runs its physics step and trigger messages before Update.
            CheckTriggers();
            DestroyPending();
        }

        internal static bool IsLive(GameObject go)
        {
            return s_Loaded && go.m_Active && go.InScene;
        }

        static bool Runs(MonoBehaviour b)
        {
            return !b.m_Destroyed && b.enabled && IsLive(b.gameObject);
        }

        static void WakeAll(GameObject go)
        {
            foreach (Component c in go.m_Components.ToArray())
            {
                MonoBehaviour b = c as MonoBehaviour;
                if (b != null)
                    Wake(b);
            }
        }

        internal static void Wake(MonoBehaviour b)
        {
            if (!b.m_Awoken)
            {
                b.m_Awoken = true;
                Invoke(b, "Awake");
            }
            if (b.enabled && !b.m_Destroyed && IsLive(b.gameObject))
                Invoke(b, "OnEnable");
        }

        internal static void SetActive(GameObject go, bool value)
        {
            if (go.m_Active == value)
                return;
            go.m_Active = value;
            if (!s_Loaded || !go.InScene)
                return;
            if (value)
            {
                WakeAll(go);
                return;
            }
            foreach (Component c in go.m_Components.ToArray())
            {
                MonoBehaviour b = c as MonoBehaviour;
                if (b != null && b.m_Awoken && b.enabled)
                    Invoke(b, "OnDisable");
            }
            s_Routines.RemoveAll(r => r.Owner.gameObject == go);
        }

        // ---- messages ----

        static MethodInfo[] Methods(Type type, string name)
        {
            MethodInfo[] found;
            if (!s_Methods.TryGetValue((type, name), out found))
            {
                List<MethodInfo> list = new List<MethodInfo>();
                for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                    foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (m.Name == name && m.GetParameters().Length <= 1)
                            list.Add(m);
                found = list.ToArray();
                s_Methods[(type, name)] = found;
            }
            return found;
        }

        internal static bool Invoke(MonoBehaviour b, string name)
        {
            return Invoke(b, name, null, false);
        }

        /// <summary>Calls the method whatever its access; with a value, one that takes it is preferred.
        /// An exception is logged and the caller goes on, as in Unity.</summary>
        internal static bool Invoke(MonoBehaviour b, string name, object value, bool hasValue)
        {
            MethodInfo chosen = null;
            foreach (MethodInfo m in Methods(b.GetType(), name))
            {
                ParameterInfo[] ps = m.GetParameters();
                if (hasValue && ps.Length == 1 && (value == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(value)))
                {
                    chosen = m;
                    break;
                }
                if (ps.Length == 0 && chosen == null)
                    chosen = m;
            }
            if (chosen == null)
                return false;
            try
            {
                chosen.Invoke(b, chosen.GetParameters().Length == 1 ? new object[] { value } : null);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException.ToString());
            }
            return true;
        }

        internal static void SendMessage(GameObject go, string name, object value, bool hasValue, SendMessageOptions options)
        {
            bool received = false;
            foreach (Component c in go.m_Components.ToArray())
            {
                MonoBehaviour b = c as MonoBehaviour;
                if (b != null && !b.m_Destroyed && Invoke(b, name, value, hasValue))
                    received = true;
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage: nothing on " + go.name + " takes " + name);
        }

        // ---- coroutines ----

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            Routine r = new Routine { Owner = owner, Body = body };
            if (Step(r))
                s_Routines.Add(r);
        }

        /// <summary>Runs to the next yield; false when the routine has ended.</summary>
        static bool Step(Routine r)
        {
            try
            {
                if (!r.Body.MoveNext())
                    return false;
            }
            catch (Exception e)
            {
                Debug.LogError(e.ToString());
                return false;
            }
            // Only WaitForSeconds delays a routine. Any other yielded value, including a nested
            // routine, resumes on the next frame, unlike Unity, where yielding a coroutine waits
            // for that coroutine to finish.
            WaitForSeconds wait = r.Body.Current as WaitForSeconds;
            r.ResumeTime = Time.s_Time + (wait != null ? wait.m_Seconds : 0);
            r.ResumeFrame = Time.frameCount + 1;
            return true;
        }

        // ---- Instantiate ----

        /// <summary>New component instances, so field initialisers run, then the serialized fields
        /// copied; references into the copied hierarchy point at the copies.</summary>
        internal static GameObject Clone(GameObject original)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            List<GameObject> sources = new List<GameObject>();
            GameObject root = CloneTree(original.transform, null, map, sources);
            root.transform.localPosition = original.transform.position;
            root.transform.localRotation = original.transform.rotation;
            root.name = original.name + "(Clone)";
            foreach (GameObject source in sources)
            {
                GameObject copy = (GameObject)map[source];
                foreach (Component c in source.m_Components)
                {
                    if (c is Transform || c.m_Destroyed)
                        continue;
                    Component component = (Component)Activator.CreateInstance(c.GetType(), true);
                    copy.Attach(component);
                    map[c] = component;
                }
            }
            foreach (KeyValuePair<Object, Object> pair in new List<KeyValuePair<Object, Object>>(map))
                if (pair.Key is Component && !(pair.Key is Transform))
                    CopyFields(pair.Key, pair.Value, map);
            foreach (GameObject source in sources)
            {
                GameObject copy = (GameObject)map[source];
                if (IsLive(copy))
                    WakeAll(copy);
            }
            return root;
        }

        static GameObject CloneTree(Transform source, Transform parent, Dictionary<Object, Object> map, List<GameObject> sources)
        {
            GameObject go = new GameObject(source.name);
            go.m_Active = source.gameObject.m_Active;
            go.transform.localPosition = source.localPosition;
            go.transform.localRotation = source.localRotation;
            go.transform.localScale = source.localScale;
            if (parent != null)
            {
                go.transform.m_Parent = parent;
                parent.m_Children.Add(go.transform);
            }
            map[source.gameObject] = go;
            map[source] = go.transform;
            sources.Add(source.gameObject);
            foreach (Transform child in source)
                CloneTree(child, go.transform, map, sources);
            return go;
        }

        static void CopyFields(object source, object copy, Dictionary<Object, Object> map)
        {
            for (Type t = source.GetType(); t != null; t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if ((f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && !f.IsNotSerialized && !f.IsInitOnly && IsSerializable(f.FieldType))
                        f.SetValue(copy, CopyValue(f.GetValue(source), map));
        }

        /// <summary>The types that Unity's serializer keeps.</summary>
        static bool IsSerializable(Type t)
        {
            if (t.IsArray)
                return t.GetArrayRank() == 1 && IsSerializable(t.GetElementType());
            if (t.IsGenericType)
                return t.GetGenericTypeDefinition() == typeof(List<>) && IsSerializable(t.GetGenericArguments()[0]);
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t))
                return true;
            return (t.Attributes & TypeAttributes.Serializable) != 0 && t.Assembly != typeof(object).Assembly && !typeof(Delegate).IsAssignableFrom(t);
        }

        static object CopyValue(object value, Dictionary<Object, Object> map)
        {
            if (value == null || value is string || value.GetType().IsValueType)
                return value;
            Object asset = value as Object;
            if (!ReferenceEquals(asset, null))
            {
                Object mapped;
                return map.TryGetValue(asset, out mapped) ? mapped : asset;
            }
            Array array = value as Array;
            if (array != null)
            {
                Array copyArray = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                    copyArray.SetValue(CopyValue(array.GetValue(i), map), i);
                return copyArray;
            }
            IList list = value as IList;
            if (list != null)
            {
                IList copyList = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list)
                    copyList.Add(CopyValue(item, map));
                return copyList;
            }
            object copy = Activator.CreateInstance(value.GetType(), true);
            CopyFields(value, copy, map);
            return copy;
        }

        // ---- Destroy ----

        internal static void Destroy(Object obj)
        {
            if (!ReferenceEquals(obj, null) && !s_ToDestroy.Contains(obj))
                s_ToDestroy.Add(obj);
        }

        static void DestroyPending()
        {
            while (s_ToDestroy.Count > 0)
            {
                Object[] pending = s_ToDestroy.ToArray();
                s_ToDestroy.Clear();
                foreach (Object o in pending)
                {
                    if (o.m_Destroyed)
                        continue;
                    GameObject go = o as GameObject;
                    if (go != null)
                        DestroyTree(go);
                    else
                        DestroyComponent((Component)o);
                }
            }
        }

        static void DestroyTree(GameObject root)
        {
            List<GameObject> tree = new List<GameObject>();
            AddTree(root, tree);
            foreach (GameObject go in tree)
                foreach (Component c in go.m_Components.ToArray())
                    DisableForDestroy(c);
            foreach (GameObject go in tree)
            {
                foreach (Component c in go.m_Components)
                    Forget(c);
                go.m_Destroyed = true;
                s_Objects.Remove(go);
            }
            Transform parent = root.transform.m_Parent;
            if (parent != null)
                parent.m_Children.Remove(root.transform);
            root.transform.m_Parent = null;
        }

        static void AddTree(GameObject go, List<GameObject> tree)
        {
            tree.Add(go);
            foreach (Transform child in go.transform)
                AddTree(child.gameObject, tree);
        }

        static void DestroyComponent(Component c)
        {
            DisableForDestroy(c);
            Forget(c);
            c.gameObject.m_Components.Remove(c);
        }

        /// <summary>
        /// A destroyed script gets only OnDisable here. OnDestroy is never called, unlike Unity,
        /// which sends it to the scripts of destroyed objects that have been active.
        /// </summary>
        static void DisableForDestroy(Component c)
        {
            MonoBehaviour b = c as MonoBehaviour;
            if (b != null && b.m_Awoken && b.enabled && IsLive(b.gameObject))
                Invoke(b, "OnDisable");
        }

        static void Forget(Component c)
        {
            c.m_Destroyed = true;
            s_Components.Remove(c);
            s_Routines.RemoveAll(r => r.Owner == c);
        }

        // ---- triggers ----

        /// <summary>An object destroyed in this frame no longer touches anything, as in Unity,
        /// where the physics step comes after the destroy.</summary>
        static bool IsLive(Collider c)
        {
            if (c.m_Destroyed || !c.enabled || !IsLive(c.gameObject))
                return false;
            for (Transform t = c.transform; t != null; t = t.m_Parent)
                if (s_ToDestroy.Contains(t.gameObject))
                    return false;
            return true;
        }

        /// <summary>OnTriggerEnter to both objects when an enabled CharacterController first
        /// overlaps an enabled trigger.</summary>
        static void CheckTriggers()
        {
            List<CharacterController> controllers = new List<CharacterController>();
            List<Collider> triggers = new List<Collider>();
            foreach (Component c in s_Components)
            {
                Collider col = c as Collider;
                if (col == null || !IsLive(col))
                    continue;
                if (col is CharacterController)
                    controllers.Add((CharacterController)col);
                else if (col.isTrigger)
                    triggers.Add(col);
            }
            s_Touching.RemoveWhere(p => !IsLive(p.Item1) || !IsLive(p.Item2));
            foreach (CharacterController controller in controllers)
            {
                foreach (Collider trigger in triggers)
                {
                    if (!IsLive(controller) || !IsLive(trigger))
                        continue;
                    Vector3 aMin, aMax, bMin, bMax;
                    controller.GetBounds(out aMin, out aMax);
                    trigger.GetBounds(out bMin, out bMax);
                    bool overlap = aMin.x <= bMax.x && bMin.x <= aMax.x && aMin.y <= bMax.y && bMin.y <= aMax.y && aMin.z <= bMax.z && bMin.z <= aMax.z;
                    // Leaving a trigger only forgets the pair, so no OnTriggerExit is sent and no
                    // OnTriggerStay is sent while inside, unlike Unity. Coming back in sends
                    // OnTriggerEnter again.
                    if (!overlap)
                        s_Touching.Remove((controller, trigger));
                    else if (s_Touching.Add((controller, trigger)))
                    {
                        SendMessage(trigger.gameObject, "OnTriggerEnter", controller, true, SendMessageOptions.DontRequireReceiver);
                        SendMessage(controller.gameObject, "OnTriggerEnter", trigger, true, SendMessageOptions.DontRequireReceiver);
                    }
                }
            }
        }
    }
}
