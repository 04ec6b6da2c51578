// Stands in for the Unity engine's object model: objects, components, behaviours, the frame loop and coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        string _name = "";
        internal bool destroyed;
        internal bool pendingDestroy;

        public virtual string name { get { return _name; } set { _name = value; } }

        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !IsNull(o); }
        public override bool Equals(object o) { return o is Object other ? this == other : o == null && IsNull(this); }
        public override int GetHashCode() { return base.GetHashCode(); }

        /// <summary>
        /// Only a GameObject is queued for destruction here; a component or any other object passed
        /// in is left as it is, whereas Unity's Destroy also removes a single component or an
        /// asset.
        /// </summary>
        public static void Destroy(Object obj)
        {
            GameObject go = obj as GameObject;
            if (go != null && !go.pendingDestroy) { go.pendingDestroy = true; Engine.toDestroy.Add(go); }
        }

        public static void DontDestroyOnLoad(Object obj)
        {
            GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
            if (go != null) go.transform.root.gameObject.keepOnLoad = true;
        }

        public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }

        public static Object Instantiate(Object original)
        {
            if (original is GameObject go) return Cloner.Clone(go);
            if (original is Component c)
            {
                var map = new Dictionary<object, object>();
                GameObject clone = Cloner.Clone(c.gameObject, map);
                return (Object)map[c];
            }
            // Anything but a GameObject or a component throws here, whereas Unity's Instantiate
            // also copies other objects, such as a ScriptableObject.
            throw new ArgumentException("cannot instantiate " + original);
        }

        public static T FindObjectOfType<T>() where T : Object { return FindObjectsOfType<T>().FirstOrDefault(); }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return Engine.objects.Where(o => o.activeInHierarchy && !o.destroyed)
                .SelectMany(o => o.components).OfType<T>().ToArray();
        }
    }

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool activeSelfValue = true;
        internal bool keepOnLoad;
        public Transform transform { get; private set; }

        public GameObject(string name, params Type[] types)
        {
            this.name = name;
            transform = new Transform();
            transform.gameObject = this;
            components.Add(transform);
            Engine.objects.Add(this);
            foreach (var t in types) AddComponent(t);
        }

        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return activeSelfValue; } }
        public bool activeInHierarchy
        {
            get { return activeSelfValue && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (activeSelfValue == value) return;
            bool was = activeInHierarchy;
            activeSelfValue = value;
            Engine.ActivationChanged(this, was);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(rc.m_Type0) == null) AddComponent(rc.m_Type0);
            var c = (Component)Activator.CreateInstance(type);
            if (c is Transform t)
            {
                t.gameObject = this;
                t.TakeOver(transform);
                components[0] = t;
                transform = t;
                return t;
            }
            c.gameObject = this;
            Cloner.FillSerializable(c);
            components.Add(c);
            if (!Engine.loading && activeInHierarchy) Engine.Wake(c);
            return c;
        }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
        public Component GetComponent(Type t) { return components.FirstOrDefault(t.IsInstanceOfType); }
        public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }

        public T GetComponentInChildren<T>()
        {
            if (!activeInHierarchy) return default(T);
            T found = GetComponent<T>();
            if (found != null) return found;
            foreach (Transform child in transform.children)
            {
                found = child.gameObject.GetComponentInChildren<T>();
                if (found != null) return found;
            }
            return default(T);
        }

        public static GameObject Find(string name)
        {
            return Engine.objects.FirstOrDefault(o => o.name == name && !o.destroyed && o.activeInHierarchy);
        }

        public void SendMessage(string methodName, object value = null)
        {
            foreach (var c in components.ToArray())
            {
                MethodInfo m = Engine.FindMethod(c.GetType(), methodName);
                // A component with no method of that name is skipped, and no error is logged if
                // nothing receives the message, whereas Unity's SendMessage logs an error by
                // default when no receiver is found.
                if (m == null) continue;
                Engine.Invoke(c, m, m.GetParameters().Length == 0 ? null : new[] { value });
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
    }

    public class Behaviour : Component
    {
        bool _enabled = true;
        internal bool awoken, started;
        public bool enabled
        {
            get { return _enabled; }
            set
            {
                if (_enabled == value) return;
                _enabled = value;
                if (awoken && gameObject.activeInHierarchy) Engine.Send(this, value ? "OnEnable" : "OnDisable");
            }
        }
        public bool isActiveAndEnabled { get { return _enabled && gameObject.activeInHierarchy; } }
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { owner = this, routine = routine };
            Engine.coroutines.Add(co);
            co.Step();
            return co;
        }

        public void StopCoroutine(Coroutine co) { if (co != null) co.done = true; }

        public void StopCoroutine(IEnumerator routine)
        {
            foreach (var co in Engine.coroutines) if (co.routine == routine) co.done = true;
        }

        public void StopAllCoroutines() { Engine.StopCoroutines(this); }
    }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal float resumeAt;
        internal int frame;
        internal Coroutine waitingFor;
        internal bool done;

        internal void Step()
        {
            frame = Engine.frameCount;
            try
            {
                if (!routine.MoveNext()) { done = true; return; }
            }
            catch (Exception e)
            {
                done = true;
                Debug.LogException(e);
                return;
            }
            object current = routine.Current;
            resumeAt = current is WaitForSeconds w ? Time.time + w.seconds : 0;
            if (current is IEnumerator inner) current = owner.StartCoroutine(inner);
            waitingFor = current as Coroutine;
        }

        internal bool Ready()
        {
            if (frame == Engine.frameCount) return false;
            if (waitingFor != null) return waitingFor.done;
            return Time.time + 1e-5f >= resumeAt;
        }
    }

    /// <summary>The engine's frame loop, driven by the start program and the tests.</summary>
    public static class Engine
    {
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        internal static List<GameObject> toDestroy = new List<GameObject>();
        internal static bool loading;
        public static int frameCount;
        static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>While a scene is being built, no Awake runs; EndLoad wakes what is active, in the order it was made.</summary>
        public static void BeginLoad() { loading = true; }

        public static void EndLoad()
        {
            loading = false;
            foreach (var go in objects.ToArray())
                if (go.activeInHierarchy && !go.destroyed)
                    foreach (var b in go.components.OfType<Behaviour>().ToArray()) Wake(b);
        }

        /// <summary>Destroys every object: a fresh world for the next scene or test.</summary>
        public static void Reset()
        {
            foreach (var go in objects.Where(o => o.transform.parent == null).ToArray()) Kill(go);
            objects.Clear();
            coroutines.Clear();
            toDestroy.Clear();
            Time.timeScale = 1;
            Time.time = 0;
        }

        public static void Frame(float dt)
        {
            frameCount++;
            Time.deltaTime = dt * Time.timeScale;
            Time.time += Time.deltaTime;
            var live = Behaviours();
            foreach (var b in live)
                if (!b.started && b.isActiveAndEnabled && b.awoken) { b.started = true; Send(b, "Start"); }
            foreach (var b in live) if (b.isActiveAndEnabled && b.started) Send(b, "Update");
            foreach (var co in coroutines.ToArray())
                if (!co.done && co.Ready()) co.Step();
            coroutines.RemoveAll(c => c.done);
            foreach (var a in live.OfType<Animator>()) if (a.isActiveAndEnabled) a.Tick(Time.deltaTime);
            foreach (var b in live) if (b.isActiveAndEnabled && b.started) Send(b, "LateUpdate");
            // OnGUI is sent once per frame here, whereas Unity calls it once for each GUI event,
            // often several times a frame.
            foreach (var b in live) if (b.isActiveAndEnabled && b.started) Send(b, "OnGUI");
            GUI.pressed = null;
            Input.EndFrame();
            FlushDestroyed();
        }

        internal static void FlushDestroyed()
        {
            while (toDestroy.Count > 0)
            {
                var go = toDestroy[0];
                toDestroy.RemoveAt(0);
                Kill(go);
            }
        }

        static void Kill(GameObject go)
        {
            if (go.destroyed) return;
            foreach (Transform child in go.transform.children.ToArray()) Kill(child.gameObject);
            if (go.activeInHierarchy)
                foreach (var b in go.components.OfType<Behaviour>()) if (b.awoken && b.enabled) Send(b, "OnDisable");
            foreach (var b in go.components.OfType<MonoBehaviour>()) { if (b.awoken) Send(b, "OnDestroy"); StopCoroutines(b); }
            go.transform.Detach();
            go.destroyed = true;
            foreach (var c in go.components) c.destroyed = true;
            objects.Remove(go);
        }

        /// <summary>What a scene change leaves: objects kept by DontDestroyOnLoad.</summary>
        public static void UnloadScene()
        {
            foreach (var go in objects.Where(o => o.transform.parent == null && !o.keepOnLoad).ToArray()) Kill(go);
        }

        internal static List<Behaviour> Behaviours()
        {
            return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<Behaviour>()).ToList();
        }

        internal static void StopCoroutines(MonoBehaviour b)
        {
            foreach (var co in coroutines) if (co.owner == (object)b) co.done = true;
        }

        internal static void Wake(Component c)
        {
            if (!(c is Behaviour b) || b.awoken) return;
            b.awoken = true;
            Send(b, "Awake");
            if (b.enabled && b.gameObject.activeInHierarchy) Send(b, "OnEnable");
        }

        internal static void ActivationChanged(GameObject go, bool was)
        {
            bool now = go.activeInHierarchy;
            if (was == now || loading) return;
            foreach (var b in Hierarchy(go).SelectMany(o => o.components.OfType<Behaviour>()).ToArray())
            {
                if (now)
                {
                    if (!b.awoken) Wake(b);
                    else if (b.enabled) Send(b, "OnEnable");
                }
                else
                {
                    if (b.awoken && b.enabled) Send(b, "OnDisable");
                    if (b is MonoBehaviour mb) StopCoroutines(mb);
                }
            }
        }

        static IEnumerable<GameObject> Hierarchy(GameObject go)
        {
            yield return go;
            foreach (Transform child in go.transform.children.ToArray())
                if (child.gameObject.activeSelf)
                    foreach (var g in Hierarchy(child.gameObject)) yield return g;
        }

        internal static MethodInfo FindMethod(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out var found)) return found;
            for (Type t = type; t != null && t != typeof(Component); t = t.BaseType)
            {
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
                if (found != null) break;
            }
            methods[(type, name)] = found;
            return found;
        }

        /// <summary>Sends a message by name, as Unity does; an exception is logged and the frame goes on.</summary>
        public static void Send(Component c, string name, params object[] args)
        {
            MethodInfo m = FindMethod(c.GetType(), name);
            if (m != null) Invoke(c, m, m.GetParameters().Length == 0 ? null : args);
        }

        internal static void Invoke(object target, MethodInfo m, object[] args)
        {
            try
            {
                if (args != null && args.Length == 1 && args[0] != null && m.GetParameters()[0].ParameterType != args[0].GetType())
                    args = new[] { Convert.ChangeType(args[0], m.GetParameters()[0].ParameterType) };
                m.Invoke(target, args);
            }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
        }

        /// <summary>Sends a message to every active behaviour, as the host does for focus and pause.</summary>
        public static void Broadcast(string name, object arg)
        {
            foreach (var b in Behaviours()) if (b.awoken) Send(b, name, arg);
        }
    }

    /// <summary>Clones object trees as Instantiate does: serialized fields copied, references into the clone remapped.</summary>
    internal static class Cloner
    {
        public static GameObject Clone(GameObject original, Dictionary<object, object> map = null)
        {
            map = map ?? new Dictionary<object, object>();
            bool wasLoading = Engine.loading;
            Engine.loading = true;
            GameObject clone = Copy(original, null, map);
            foreach (var pair in map.ToArray())
                if (pair.Key is Component src) CopyFields(src, pair.Value, map);
            clone.name = original.name + "(Clone)";
            Engine.loading = wasLoading;
            var c = clone.transform;
            c.localPosition = original.transform.position;
            c.localRotation = original.transform.rotation;
            if (!Engine.loading && clone.activeInHierarchy)
                foreach (var go in map.Values.OfType<GameObject>())
                    if (go.activeInHierarchy) foreach (var b in go.components.OfType<Behaviour>()) Engine.Wake(b);
            return clone;
        }

        static GameObject Copy(GameObject src, Transform parent, Dictionary<object, object> map)
        {
            var go = new GameObject(src.name);
            go.activeSelfValue = src.activeSelfValue;
            map[src] = go;
            if (src.transform is RectTransform) go.AddComponent<RectTransform>();
            map[src.transform] = go.transform;
            if (parent != null) go.transform.SetParentRaw(parent);
            foreach (var c in src.components.Skip(1))
            {
                var copy = (Component)Activator.CreateInstance(c.GetType());
                copy.gameObject = go;
                go.components.Add(copy);
                map[c] = copy;
            }
            foreach (Transform child in src.transform.children) Copy(child.gameObject, go.transform, map);
            return go;
        }

        static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && (f.Attributes & FieldAttributes.NotSerialized) == 0 && !f.IsInitOnly && !typeof(Delegate).IsAssignableFrom(f.FieldType))
                        yield return f;
        }

        static void CopyFields(object src, object dst, Dictionary<object, object> map)
        {
            foreach (var f in SerializedFields(src.GetType())) f.SetValue(dst, Map(f.GetValue(src), map));
        }

        static bool IsSerializableClass(Type t)
        {
            return t.IsClass && t != typeof(string) && !typeof(Object).IsAssignableFrom(t) && t.IsDefined(typeof(SerializableAttribute), false);
        }

        static object Map(object value, Dictionary<object, object> map)
        {
            if (value == null) return null;
            if (map.TryGetValue(value, out var mapped)) return mapped;
            if (value is Material m) return new Material(m);
            if (value is Array a)
            {
                var copy = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) copy.SetValue(Map(a.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                var copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (var item in list) copy.Add(Map(item, map));
                return copy;
            }
            if (IsSerializableClass(value.GetType()))
            {
                var copy = Activator.CreateInstance(value.GetType(), true);
                CopyFields(value, copy, map);
                return copy;
            }
            return value;
        }

        /// <summary>As the Inspector does, a new component's empty serialized classes and arrays are filled.</summary>
        public static void FillSerializable(Component c)
        {
            foreach (var f in SerializedFields(c.GetType()))
            {
                if (f.GetValue(c) != null) continue;
                if (f.FieldType.IsArray) f.SetValue(c, Array.CreateInstance(f.FieldType.GetElementType(), 0));
                else if (IsSerializableClass(f.FieldType)) f.SetValue(c, Activator.CreateInstance(f.FieldType, true));
            }
        }
    }
}
