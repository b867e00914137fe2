// Stand-in for Unity's player loop, time and coroutines. The host runs one frame at a time:
// pending Starts, Updates, coroutines, tweens, async loads, scene swap, destroys.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class PlayerLoop
    {
        internal static readonly List<GameObject> sceneObjects = new List<GameObject>();
        private static readonly List<Coroutine> coroutines = new List<Coroutine>();
        private static readonly List<GameObject> destroyQueue = new List<GameObject>();
        private static readonly List<KeyValuePair<int, Action>> later = new List<KeyValuePair<int, Action>>();
        private static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        private static string pendingScene;
        private static AsyncOperation pendingSceneOperation;

        public static void RunFrame()
        {
            Time.frameCount++;
            foreach (MonoBehaviour behaviour in Behaviours().Where(b => !b.started))
            {
                behaviour.started = true;
                Call(behaviour, "Start");
            }
            foreach (MonoBehaviour behaviour in Behaviours().Where(b => b.started))
            {
                if (behaviour.enabled && behaviour.gameObject.activeInHierarchy)
                {
                    // Only Start and Update are sent by this loop; Unity also sends FixedUpdate
                    // and LateUpdate, which a behaviour here never receives.
                    Call(behaviour, "Update");
                }
            }
            foreach (Coroutine coroutine in coroutines.ToArray())
            {
                coroutine.Resume();
            }
            coroutines.RemoveAll(c => c.done);
            DG.Tweening.Tweener.UpdateAll(Time.deltaTime);
            var due = later.Where(a => a.Key <= Time.frameCount).ToArray();
            later.RemoveAll(a => a.Key <= Time.frameCount);
            foreach (var action in due)
            {
                action.Value();
            }
            if (pendingScene != null)
            {
                SwapScene();
            }
            while (destroyQueue.Count > 0)
            {
                GameObject go = destroyQueue[0];
                destroyQueue.RemoveAt(0);
                DestroyNow(go);
            }
            Input.keysDown.Clear();
            Input.keysUp.Clear();
        }

        private static List<MonoBehaviour> Behaviours()
        {
            return sceneObjects.Where(go => go.activeInHierarchy)
                .SelectMany(go => go.components.OfType<MonoBehaviour>())
                .Where(b => b.awoken && b.enabled).ToList();
        }

        /// <summary>
        /// Runs the action on the next frame, at the async loads.
        /// </summary>
        internal static void Later(Action action)
        {
            later.Add(new KeyValuePair<int, Action>(Time.frameCount + 1, action));
        }

        /// <summary>
        /// The swap comes at the end of the frame.
        /// </summary>
        internal static void LoadScene(string sceneName, AsyncOperation operation)
        {
            pendingScene = sceneName;
            pendingSceneOperation = operation;
        }

        private static void SwapScene()
        {
            string sceneName = pendingScene;
            AsyncOperation operation = pendingSceneOperation;
            pendingScene = null;
            foreach (GameObject go in sceneObjects.ToArray())
            {
                if (go.transform.parent == null && !go.keepOnLoad)
                {
                    DestroyNow(go);
                }
            }
            SceneManager.sceneBuilder?.Invoke(sceneName);
            if (operation != null)
            {
                operation.progress = 1;
                operation.isDone = true;
            }
        }

        internal static void Destroy(GameObject go)
        {
            if (go != null)
            {
                destroyQueue.Add(go);
            }
        }

        private static void DestroyNow(GameObject go)
        {
            if (go.isDestroyed)
            {
                return;
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                DestroyNow(child.gameObject);
            }
            foreach (MonoBehaviour behaviour in go.components.OfType<MonoBehaviour>().Where(b => b.awoken))
            {
                // Only OnDestroy is sent on destruction here, whereas Unity first sends OnDisable
                // to a behaviour that is enabled on an active object.
                Call(behaviour, "OnDestroy");
            }
            foreach (Component component in go.components)
            {
                component.isDestroyed = true;
            }
            go.isDestroyed = true;
            go.transform.parent?.children.Remove(go.transform);
            sceneObjects.Remove(go);
        }

        internal static void Awaken(GameObject go)
        {
            if (go.isAsset || !go.activeInHierarchy)
            {
                return;
            }
            foreach (MonoBehaviour behaviour in go.components.OfType<MonoBehaviour>().Where(b => !b.awoken).ToArray())
            {
                Awake(behaviour);
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                Awaken(child.gameObject);
            }
        }

        internal static void Awake(MonoBehaviour behaviour)
        {
            behaviour.awoken = true;
            // Only Awake is sent; Unity sends OnEnable right after Awake to an enabled behaviour,
            // which this stub never does.
            Call(behaviour, "Awake");
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine(owner, routine);
            coroutines.Add(coroutine);
            coroutine.Advance();
            return coroutine;
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (Coroutine coroutine in coroutines.Where(c => c.owner == owner))
            {
                coroutine.done = true;
            }
        }

        /// <summary>
        /// Calls a message by name, private ones too, when the target has a method of that name taking
        /// that many arguments. An exception is logged, as Unity does, and the frame goes on.
        /// </summary>
        internal static bool Call(object target, string methodName, params object[] args)
        {
            string key = target.GetType().FullName + "." + methodName + "/" + args.Length;
            if (!methods.TryGetValue(key, out MethodInfo method))
            {
                for (Type type = target.GetType(); method == null && type != typeof(object); type = type.BaseType)
                {
                    method = type.GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length == args.Length);
                }
                methods[key] = method;
            }
            if (method == null)
            {
                return false;
            }
            try
            {
                method.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                LogException(e.InnerException);
            }
            return true;
        }

        public static void LogException(Exception e)
        {
            Console.Error.WriteLine(e);
        }
    }

    public static class Time
    {
        public static int frameCount { get; internal set; }

        /// <summary>
        /// Game time: 60 frames a second.
        /// </summary>
        public static float deltaTime
        {
            // Fixed at one sixtieth of a second whatever the real frame took, unlike Unity, where
            // deltaTime is the measured length of the previous frame.
            get { return 1f / 60; }
        }

        internal static double Now
        {
            get { return frameCount / 60.0; }
        }
    }

    public class YieldInstruction
    {
    }

    public class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone;
        public float progress;
    }

    public class ResourceRequest : AsyncOperation
    {
        public Object asset;
    }

    /// <summary>
    /// Runs to its first yield when started. null or any other value waits a frame, WaitForSeconds
    /// waits game time, an AsyncOperation waits until it is done.
    /// </summary>
    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        private readonly IEnumerator routine;
        private object current;
        private double resumeTime;
        private int yieldFrame;
        internal bool done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
        }

        internal void Advance()
        {
            try
            {
                bool more = routine.MoveNext();
                done = done || !more;
            }
            catch (Exception e)
            {
                done = true;
                PlayerLoop.LogException(e);
            }
            current = done ? null : routine.Current;
            yieldFrame = Time.frameCount;
            if (current is WaitForSeconds wait)
            {
                resumeTime = Time.Now + wait.seconds - 1e-6;
            }
        }

        internal void Resume()
        {
            // Unity stops a behaviour's coroutines when its GameObject is deactivated; this check
            // ends them only once the owner compares equal to null, so coroutines of inactive
            // objects keep running here.
            done = done || owner == null;
            if (done || yieldFrame == Time.frameCount || Time.Now < resumeTime || (current is AsyncOperation operation && !operation.isDone))
            {
                return;
            }
            Advance();
        }
    }
}
