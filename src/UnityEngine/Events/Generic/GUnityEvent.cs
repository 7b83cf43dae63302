/*
 * Concrete subclasses of UnityEvent for one to four argument types, adding no members.
 */
using UnityEngine.Events;

namespace UnityEngine.Events.Generic
{
    public class GUnityEvent<T> : UnityEvent<T> { }
    public class GUnityEvent<T, U> : UnityEvent<T, U> { }
    public class GUnityEvent<T, U, V> : UnityEvent<T, U, V> { }
    public class GUnityEvent<T, U, V, W> : UnityEvent<T, U, V, W> { }
}
