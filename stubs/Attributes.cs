// Stand-in for the Unity engine's inspector attributes, UnityEvent and networking start position.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)] public abstract class PropertyAttribute : Attribute { }

    /// <summary>
    /// The text is dropped here; the engine's attribute keeps it in its tooltip field.
    /// </summary>
    public class TooltipAttribute : PropertyAttribute { public TooltipAttribute(string tooltip) { } }
    /// <summary>
    /// The limits are dropped here; the engine's attribute keeps them in min and max.
    /// </summary>
    public class RangeAttribute : PropertyAttribute { public RangeAttribute(float min, float max) { } }
    public class SpaceAttribute : PropertyAttribute { public SpaceAttribute() { } }
    public class ColorUsageAttribute : PropertyAttribute { public ColorUsageAttribute(bool showAlpha, bool hdr) { } }
    public class GradientUsageAttribute : PropertyAttribute { public GradientUsageAttribute(bool hdr) { } }

    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public class ContextMenu : Attribute { public ContextMenu(string itemName) { } }

    [AttributeUsage(AttributeTargets.Class)] public class ExecuteAlways : Attribute { }

    [AttributeUsage(AttributeTargets.Class)]
    public class CreateAssetMenuAttribute : Attribute
    {
        public string fileName { get; set; }
        public string menuName { get; set; }
    }

    /// <summary>AddComponent adds the required types first.</summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public class RequireComponent : Attribute
    {
        public Type m_Type0;
        /// <summary>
        /// One type only here; the engine also takes two or three.
        /// </summary>
        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
    }
}

namespace UnityEngine.Serialization
{
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class FormerlySerializedAs : Attribute { public FormerlySerializedAs(string oldName) { } }
}

namespace UnityEngine.Networking
{
    public class NetworkStartPosition : MonoBehaviour { }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);
    public delegate void UnityAction<T0, T1, T2>(T0 arg0, T1 arg1, T2 arg2);
    public delegate void UnityAction<T0, T1, T2, T3>(T0 arg0, T1 arg1, T2 arg2, T3 arg3);

    /// <summary>Listeners are called in the order added; removing takes out one equal delegate.</summary>
    public abstract class UnityEventBase<TAction> where TAction : Delegate
    {
        protected readonly List<TAction> listeners = new List<TAction>();
        public void AddListener(TAction call) => listeners.Add(call);
        /// <summary>
        /// List.Remove takes out only the first equal delegate; the engine removes every equal
        /// registration.
        /// </summary>
        public void RemoveListener(TAction call) => listeners.Remove(call);
        protected IEnumerable<TAction> Calls => listeners.ToArray();
    }

    public class UnityEvent<T0> : UnityEventBase<UnityAction<T0>>
    {
        public void Invoke(T0 arg0) { foreach (var c in Calls) c(arg0); }
    }

    public class UnityEvent<T0, T1> : UnityEventBase<UnityAction<T0, T1>>
    {
        public void Invoke(T0 arg0, T1 arg1) { foreach (var c in Calls) c(arg0, arg1); }
    }

    public class UnityEvent<T0, T1, T2> : UnityEventBase<UnityAction<T0, T1, T2>>
    {
        public void Invoke(T0 arg0, T1 arg1, T2 arg2) { foreach (var c in Calls) c(arg0, arg1, arg2); }
    }

    public class UnityEvent<T0, T1, T2, T3> : UnityEventBase<UnityAction<T0, T1, T2, T3>>
    {
        public void Invoke(T0 arg0, T1 arg1, T2 arg2, T3 arg3) { foreach (var c in Calls) c(arg0, arg1, arg2, arg3); }
    }
}
