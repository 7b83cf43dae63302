// Stand-in for the Unity engine's object model (Object, GameObject, Component, Behaviour,
// MonoBehaviour, ScriptableObject): lifecycle messages, destroyed-equals-null, Instantiate and
// scene loading. No editor, no native side.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    /// <summary>
    /// Imitates the engine's object model in plain C#: an object counts as null once destroyed,
    /// each GameObject is built with its Transform first in its component list and is recorded in a
    /// shared static list that lookups search, and lifecycle messages reach scripts by reflection
    /// through Messages. Instantiate goes through Cloner, which builds fresh scripts, copies their
    /// serializable fields and points references inside the copy at the copies.
    /// </summary>
    public class Object
    {
        internal bool destroyed;
        internal string objectName = "";
        internal static readonly List<GameObject> allGameObjects = new List<GameObject>();

        internal Object ShallowCopy() => (Object)MemberwiseClone();
        public string name { get => GetName(); set => SetName(value); }
        internal virtual string GetName() => objectName;
        internal virtual void SetName(string value) => objectName = value;

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !(o is null) && !o.destroyed;
        public override bool Equals(object other) => other is Object o ? this == o : other == null && destroyed;
        public override int GetHashCode() => base.GetHashCode();
        public override string ToString() => $"{name} ({GetType().FullName})";

        /// <summary>Destroys at once (the engine defers to the end of the frame).</summary>
        public static void Destroy(Object obj) => DestroyImmediate(obj);

        public static void DestroyImmediate(Object obj)
        {
            if (!obj) return;
            if (obj is GameObject go) go.DestroyHierarchy();
            else if (obj is Component c) c.DestroyComponent();
            else obj.destroyed = true;
        }

        public static void DontDestroyOnLoad(Object target)
        {
            var go = target as GameObject ?? (target as Component)?.gameObject;
            if (go == null) return;
            if (go.transform.parent != null)
            {
                Debug.LogWarning("DontDestroyOnLoad only works for root GameObjects or components on root GameObjects.");
                return;
            }
            go.dontDestroyOnLoad = true;
        }

        public static T[] FindObjectsOfType<T>() where T : Object => Among<T>(allGameObjects.Where(g => g.activeInHierarchy));

        /// <summary>The given objects, or their components, of type T.</summary>
        internal static T[] Among<T>(IEnumerable<GameObject> objects) where T : Object
        {
            var list = objects.ToList();
            if (typeof(T) == typeof(GameObject)) return list.Cast<T>().ToArray();
            return list.SelectMany(g => g.components).OfType<T>().ToArray();
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            if (original is GameObject go) return (T)(Object)Cloner.Clone(go, out _);
            if (original is Component c)
            {
                Cloner.Clone(c.gameObject, out var map);
                return (T)map[c];
            }
            // Objects other than GameObjects and components, such as ScriptableObjects, get a
            // member-by-member copy here, so a list or array field stays shared with the original;
            // Unity copies their serialized fields into new storage instead.
            var copy = (T)original.ShallowCopy();
            copy.objectName = original.name + "(Clone)";
            return copy;
        }
    }

    /// <summary>Copies a hierarchy as the engine's serializer would: fresh scripts get the
    /// serialized fields, and references into the copied hierarchy point at the copies.</summary>
    internal static class Cloner
    {
        internal static GameObject Clone(GameObject original, out Dictionary<Object, Object> map)
        {
            map = new Dictionary<Object, Object>();
            var pairs = new List<(Component from, Component to)>();
            var copy = CopyObjects(original, null, map, pairs);
            copy.objectName = original.name + "(Clone)";
            foreach (var (from, to) in pairs)
                if (to is MonoBehaviour) CopyFields(from, to, typeof(MonoBehaviour), map, 0);
            copy.AwakeHierarchy();
            return copy;
        }

        static GameObject CopyObjects(GameObject src, Transform parent, Dictionary<Object, Object> map, List<(Component, Component)> pairs)
        {
            var go = new GameObject(src.name) { layer = src.layer, tag = src.tag };
            go.activeSelfValue = src.activeSelf;
            var t = go.transform;
            if (parent != null) t.SetParent(parent, false);
            t.localPosition = src.transform.localPosition;
            t.localRotation = src.transform.localRotation;
            t.localScale = src.transform.localScale;
            map[src] = go;
            map[src.transform] = t;
            foreach (var c in src.components.Where(c => !(c is Transform)))
            {
                var nc = c is MonoBehaviour
                    ? (Component)Activator.CreateInstance(c.GetType(), true)
                    : (Component)c.ShallowCopy();
                if (nc is MonoBehaviour mb) mb.ResetState();
                nc.go = go;
                nc.destroyed = false;
                go.components.Add(nc);
                map[c] = nc;
                pairs.Add((c, nc));
            }
            foreach (Transform child in src.transform.children.ToList())
                CopyObjects(child.gameObject, t, map, pairs);
            return go;
        }

        static bool IsSerialized(FieldInfo f) =>
            !f.IsStatic && !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false) && !typeof(Delegate).IsAssignableFrom(f.FieldType)
            && (f.IsPublic || f.GetCustomAttribute<SerializeField>() != null);

        static void CopyFields(object from, object to, Type stopAt, Dictionary<Object, Object> map, int depth)
        {
            for (var type = from.GetType(); type != null && type != stopAt && type != typeof(object); type = type.BaseType)
                foreach (var f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (IsSerialized(f)) f.SetValue(to, Remap(f.GetValue(from), map, depth));
        }

        static object Remap(object value, Dictionary<Object, Object> map, int depth)
        {
            if (value == null || depth > 7) return value;
            if (value is Object o) return map.TryGetValue(o, out var copy) ? copy : o;
            var type = value.GetType();
            if (value is Array array)
            {
                var result = Array.CreateInstance(type.GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++) result.SetValue(Remap(array.GetValue(i), map, depth + 1), i);
                return result;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                var list = (IList)Activator.CreateInstance(type);
                foreach (var item in (IList)value) list.Add(Remap(item, map, depth + 1));
                return list;
            }
            if (type.IsPrimitive || type.IsEnum || type == typeof(string) || !type.IsDefined(typeof(SerializableAttribute), false) || type.Assembly == typeof(Object).Assembly)
                return value;
            var clone = type.IsValueType ? value
                : type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                    ? Activator.CreateInstance(type, true) : RuntimeHelpers.GetUninitializedObject(type);
            CopyFields(value, clone, null, map, depth + 1);
            return clone;
        }
    }

    public class ScriptableObject : Object
    {
        /// <summary>
        /// Unity sends Awake and then OnEnable to a ScriptableObject created this way; this stub
        /// only runs the constructor, so neither message arrives.
        /// </summary>
        public static T CreateInstance<T>() where T : ScriptableObject, new() => new T();
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfValue = true;
        internal bool dontDestroyOnLoad;
        public int layer;
        /// <summary>
        /// Any string is accepted here; in Unity, assigning a tag that is not defined in the
        /// project throws.
        /// </summary>
        public string tag = "Untagged";

        public GameObject() : this("New Game Object") { }

        public GameObject(string name, params Type[] components)
        {
            objectName = name;
            var t = new Transform { go = this };
            this.components.Add(t);
            allGameObjects.Add(this);
            foreach (var type in components) AddComponent(type);
        }

        public Transform transform => (Transform)components[0];
        public GameObject gameObject => this;
        public bool activeSelf => activeSelfValue;
        public bool activeInHierarchy => !destroyed && activeSelfValue && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(req.m_Type0) == null) AddComponent(req.m_Type0);
            var c = (Component)Activator.CreateInstance(type, true);
            c.go = this;
            components.Add(c);
            if (c is MonoBehaviour mb && activeInHierarchy) mb.WakeUp();
            return c;
        }

        public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        /// <summary>
        /// Inactive GameObjects are searched too; Unity's GetComponentInParent, unless told to
        /// include inactive objects, skips components on inactive GameObjects.
        /// </summary>
        public T GetComponentInParent<T>()
        {
            for (var t = transform; t != null; t = t.parent)
            {
                var found = t.gameObject.GetComponent<T>();
                if (found != null) return found;
            }
            return default;
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false) =>
            Hierarchy().Where(g => includeInactive || g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();

        internal IEnumerable<GameObject> Hierarchy()
        {
            yield return this;
            foreach (Transform child in transform.children.ToList())
                foreach (var g in child.gameObject.Hierarchy()) yield return g;
        }

        public bool CompareTag(string t) => tag == t;

        public void SetActive(bool value)
        {
            if (activeSelfValue == value) return;
            bool was = activeInHierarchy;
            activeSelfValue = value;
            if (was == activeInHierarchy) return;
            if (value) AwakeHierarchy();
            else
                foreach (var g in ActiveHierarchy(this))
                    foreach (var mb in g.components.OfType<MonoBehaviour>().ToList())
                    {
                        mb.StopAllCoroutines();
                        if (mb.enabled && mb.awoken) Messages.Send(mb, "OnDisable");
                    }
        }

        /// <summary>Gives Awake then OnEnable to the scripts that now stand in an active hierarchy.</summary>
        internal void AwakeHierarchy()
        {
            if (!activeInHierarchy) return;
            foreach (var g in ActiveHierarchy(this))
                foreach (var mb in g.components.OfType<MonoBehaviour>().ToList())
                    if (!mb.destroyed) mb.WakeUp();
        }

        static IEnumerable<GameObject> ActiveHierarchy(GameObject root)
        {
            yield return root;
            foreach (Transform child in root.transform.children.ToList())
                if (child.gameObject.activeSelfValue)
                    foreach (var g in ActiveHierarchy(child.gameObject)) yield return g;
        }

        /// <summary>
        /// When no script has the named method, nothing happens here, while Unity's default
        /// SendMessage logs an error that the message has no receiver.
        /// </summary>
        public void SendMessage(string methodName, object value = null)
        {
            foreach (var mb in components.OfType<MonoBehaviour>().ToList())
                if (!mb.destroyed) Messages.Send(mb, methodName, value);
        }

        internal void DestroyHierarchy()
        {
            var all = Hierarchy().ToList();
            foreach (var g in all)
                if (g.activeInHierarchy)
                    foreach (var mb in g.components.OfType<MonoBehaviour>().ToList())
                        if (mb.enabled && mb.awoken) Messages.Send(mb, "OnDisable");
            foreach (var g in all)
                foreach (var mb in g.components.OfType<MonoBehaviour>().ToList())
                {
                    mb.StopAllCoroutines();
                    if (mb.awoken) Messages.Send(mb, "OnDestroy");
                }
            transform.SetParent(null, false);
            foreach (var g in all)
            {
                foreach (var c in g.components) c.destroyed = true;
                g.destroyed = true;
                allGameObjects.Remove(g);
            }
        }

        /// <summary>Every primitive shares the one default material, as in the engine.</summary>
        static Material defaultMaterial;

        public static GameObject CreatePrimitive(PrimitiveType type)
        {
            var go = new GameObject(type.ToString());
            go.AddComponent<MeshRenderer>().sharedMaterial = defaultMaterial ??= new Material(Shader.Find("Standard"));
            // Only cubes get their matching collider here; Unity gives a sphere a SphereCollider
            // and a capsule or cylinder a CapsuleCollider. Unity also adds a MeshFilter holding
            // the primitive's mesh, which this stub never adds.
            if (type == PrimitiveType.Cube) go.AddComponent<BoxCollider>();
            else go.AddComponent<MeshCollider>();
            return go;
        }
    }

    public class Component : Object
    {
        internal GameObject go;
        public GameObject gameObject => go;
        public Transform transform => go.transform;
        internal override string GetName() => go.name;
        internal override void SetName(string value) => go.name = value;

        public T GetComponent<T>() => go.GetComponent<T>();
        public T[] GetComponents<T>() => go.GetComponents<T>();
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => go.GetComponentsInChildren<T>(includeInactive);
        public void SendMessage(string methodName, object value = null) => go.SendMessage(methodName, value);

        internal virtual void DestroyComponent()
        {
            if (this is Transform) throw new InvalidOperationException("Can't remove Transform; destroy the GameObject instead.");
            if (this is MonoBehaviour mb)
            {
                mb.StopAllCoroutines();
                if (mb.isActiveAndEnabled && mb.awoken) Messages.Send(mb, "OnDisable");
                if (mb.awoken) Messages.Send(mb, "OnDestroy");
            }
            go.components.Remove(this);
            destroyed = true;
        }
    }

    public class Behaviour : Component
    {
        bool enabledValue = true;
        public bool enabled
        {
            get => enabledValue;
            set
            {
                if (enabledValue == value) return;
                enabledValue = value;
                if (this is MonoBehaviour mb && mb.awoken && go.activeInHierarchy)
                    Messages.Send(mb, value ? "OnEnable" : "OnDisable");
            }
        }
        public bool isActiveAndEnabled => !destroyed && enabledValue && go.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        internal readonly List<Coroutine> coroutines = new List<Coroutine>();

        internal void ResetState()
        {
            awoken = started = false;
            coroutines.Clear();
        }

        internal void WakeUp()
        {
            if (!awoken)
            {
                awoken = true;
                Messages.Send(this, "Awake");
            }
            if (!destroyed && enabled && go.activeInHierarchy) Messages.Send(this, "OnEnable");
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            // The GameObject's state is not checked here; Unity refuses to start a coroutine on an
            // inactive GameObject and logs an error, while this stub starts it anyway.
            var co = new Coroutine { routine = routine };
            coroutines.Add(co);
            co.Advance(this);
            return co;
        }

        public void StopAllCoroutines()
        {
            foreach (var co in coroutines) co.done = true;
            coroutines.Clear();
        }
    }

    /// <summary>Calls a script's message method by name, as the engine does, whatever its access.</summary>
    internal static class Messages
    {
        static readonly Dictionary<(Type, string, int), MethodInfo> cache = new Dictionary<(Type, string, int), MethodInfo>();

        internal static MethodInfo Find(Type type, string name, int args)
        {
            if (cache.TryGetValue((type, name, args), out var found)) return found;
            for (var t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                var methods = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(m => m.Name == name).ToList();
                found = methods.FirstOrDefault(m => m.GetParameters().Length == args)
                    ?? methods.FirstOrDefault(m => m.GetParameters().Length == 0);
            }
            return cache[(type, name, args)] = found;
        }

        /// <summary>An exception in a script is logged and the engine goes on, as the engine does.</summary>
        internal static object Send(MonoBehaviour target, string name, object arg = null)
        {
            var method = Find(target.GetType(), name, arg == null ? 0 : 1);
            if (method == null) return null;
            try
            {
                return method.Invoke(target, method.GetParameters().Length == 0 ? null : new[] { arg });
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
                return null;
            }
        }
    }
}
