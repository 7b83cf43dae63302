// Stand-in for the Unity engine's player loop: time, coroutines, frame stepping, scene loading.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; internal set; }
        /// <summary>
        /// It stays at 0.02 unless set from this assembly; the engine measures it anew each frame.
        /// </summary>
        public static float deltaTime { get; internal set; } = 0.02f;
        public static int frameCount { get; internal set; }
    }

    public static class Application
    {
        public static bool isPlaying => UnityEditor.EditorApplication.isPlaying;
    }

    public class YieldInstruction { }

    public class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal IEnumerator routine;
        internal bool done;
        int resumeFrame;
        float resumeTime;

        internal bool Due => !done && Time.frameCount >= resumeFrame && Time.time >= resumeTime;

        /// <summary>Runs to the next yield: null waits a frame, WaitForSeconds waits its time.</summary>
        internal void Advance(MonoBehaviour owner)
        {
            bool more;
            try { more = routine.MoveNext(); }
            catch (System.Exception e)
            {
                Debug.LogException(e);
                more = false;
            }
            if (done) return;
            if (!more)
            {
                done = true;
                owner.coroutines.Remove(this);
                return;
            }
            resumeFrame = Time.frameCount + 1;
            resumeTime = routine.Current is WaitForSeconds w ? Time.time + w.seconds : 0f;
        }
    }

    public class Resources
    {
        /// <summary>Every object alive, inactive ones included.</summary>
        public static T[] FindObjectsOfTypeAll<T>() where T : Object => Object.Among<T>(Object.allGameObjects);
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Unloads the current scene: every root object not marked DontDestroyOnLoad is
        /// destroyed. The loaded scene brings nothing, as no scene files exist here.</summary>
        public static void LoadScene(string sceneName) => Unload();

        /// <summary>
        /// Objects are destroyed at once, inside the call; the engine's LoadScene completes only in
        /// the next frame.
        /// </summary>
        static void Unload()
        {
            foreach (var go in Object.allGameObjects.Where(g => g.transform.parent == null && !g.dontDestroyOnLoad).ToList())
                Object.DestroyImmediate(go);
        }
    }
}

namespace UnityEditor
{
    public static class EditorApplication
    {
        public static bool isPlaying { get; set; } = true;

        /// <summary>Runs one frame: Start once, then FixedUpdate, Update, coroutines and LateUpdate.</summary>
        public static void Step()
        {
            Time.frameCount++;
            Time.time += Time.deltaTime;
            foreach (var mb in Live().Where(m => !m.started).ToList())
                if (mb.isActiveAndEnabled && !mb.started)
                {
                    mb.started = true;
                    if (Messages.Send(mb, "Start") is IEnumerator routine) mb.StartCoroutine(routine);
                }
            // FixedUpdate runs exactly once per frame here; the engine runs it once per elapsed
            // fixed timestep, which can be none or several per frame.
            Call("FixedUpdate");
            Call("Update");
            foreach (var mb in Live().Where(m => m.coroutines.Count > 0 && m.gameObject.activeInHierarchy).ToList())
                foreach (var co in mb.coroutines.ToList())
                    if (co.Due) co.Advance(mb);
            Call("LateUpdate");
        }

        static IEnumerable<MonoBehaviour> Live() =>
            Object.allGameObjects.ToList().SelectMany(g => g.components.OfType<MonoBehaviour>().ToList()).Where(m => m.awoken);

        static void Call(string message)
        {
            foreach (var mb in Live().ToList())
                if (mb.isActiveAndEnabled && mb.started) Messages.Send(mb, message);
        }
    }
}
