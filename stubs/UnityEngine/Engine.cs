// Stand-in for the Unity engine: the player loop and scene loading, driven by a host one frame per call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Engine
    {
        // The host registers each scene by name as a method that builds its objects.
        public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly HashSet<MonoBehaviour> awoken = new HashSet<MonoBehaviour>();
        static readonly HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();
        internal static readonly List<(MonoBehaviour owner, IEnumerator routine)> coroutines = new List<(MonoBehaviour, IEnumerator)>();
        internal static readonly List<Repeat> repeats = new List<Repeat>();
        internal static readonly List<AsyncOperation> operations = new List<AsyncOperation>();
        internal static List<Object> doomed = new List<Object>();
        static HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();
        internal static string scene;
        internal static bool building;

        internal class Repeat
        {
            public MonoBehaviour owner;
            public string method;
            public float next;
            public float rate;
        }

        public static void Frame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            Time.timeSinceLevelLoad += deltaTime;

            MonoBehaviour[] live = Live<MonoBehaviour>();
            foreach (MonoBehaviour behaviour in live)
                if (behaviour && behaviour.gameObject.activeInHierarchy && started.Add(behaviour))
                    behaviour.Send("Start");
            foreach (MonoBehaviour behaviour in live)
                if (behaviour && behaviour.gameObject.activeInHierarchy)
                    behaviour.Send("Update");

            AsyncOperation[] ready = operations.ToArray();
            operations.Clear();
            foreach (AsyncOperation operation in ready)
                operation.Complete();
            foreach ((MonoBehaviour owner, IEnumerator routine) coroutine in coroutines.ToArray())
            {
                if (coroutine.owner && coroutine.routine.Current is AsyncOperation { isDone: false })
                    continue;
                // Any yielded value but an unfinished AsyncOperation resumes the routine on the
                // next frame; Unity would honour waits such as WaitForSeconds.
                if (!coroutine.owner || !coroutine.routine.MoveNext())
                    coroutines.Remove(coroutine);
            }

            foreach (Repeat repeat in repeats.ToArray())
            {
                if (!repeat.owner)
                    repeats.Remove(repeat);
                else if (Time.timeSinceLevelLoad >= repeat.next)
                {
                    repeat.next += repeat.rate;
                    repeat.owner.Send(repeat.method);
                }
            }

            // A trigger that starts to overlap another collider: both objects are told.
            SphereCollider[] colliders = Live<SphereCollider>();
            HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Length; i++)
                for (int j = i + 1; j < colliders.Length; j++)
                {
                    SphereCollider a = colliders[i], b = colliders[j];
                    // Only sphere pairs are tested, by centre distance against the sum of radii,
                    // and only entering is reported: no OnTriggerStay or OnTriggerExit, unlike
                    // Unity.
                    if ((a.isTrigger || b.isTrigger) && (a.transform.position - b.transform.position).magnitude <= a.radius + b.radius
                        && touching.Add((a, b)) && !contacts.Contains((a, b)))
                    {
                        a.gameObject.SendMessage("OnTriggerEnter", b);
                        b.gameObject.SendMessage("OnTriggerEnter", a);
                    }
                }
            contacts = touching;

            List<Object> dying = doomed;
            doomed = new List<Object>();
            foreach (Object obj in dying)
                obj.DestroyNow();
        }

        // Destroys every object and forgets all state, as a new start of the player.
        public static void Reset()
        {
            foreach (GameObject obj in objects.ToArray())
                obj.DestroyNow();
            scenes.Clear();
            awoken.Clear();
            started.Clear();
            coroutines.Clear();
            repeats.Clear();
            operations.Clear();
            doomed.Clear();
            contacts.Clear();
            Time.timeSinceLevelLoad = 0;
            Input.axes.Clear();
            Input.buttons.Clear();
            Input.keys.Clear();
            Cursor.lockState = CursorLockMode.None;
            Cursor.visible = true;
        }

        static T[] Live<T>() => objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToArray();

        internal static GameObject[] Children(GameObject parent) => objects.Where(o => o.transform.parent == parent.transform).ToArray();

        // Awake then OnEnable for each behaviour of an object that is active, and of its children.
        internal static void Activate(GameObject obj)
        {
            if (building || !obj.activeInHierarchy)
                return;
            foreach (MonoBehaviour behaviour in obj.components.OfType<MonoBehaviour>().ToArray())
                Enable(behaviour);
            foreach (GameObject child in Children(obj))
                Activate(child);
        }

        internal static void Enable(MonoBehaviour behaviour)
        {
            if (behaviour && awoken.Add(behaviour))
                behaviour.Send("Awake");
            if (behaviour)
                behaviour.Send("OnEnable");
        }

        // Builds a scene; its behaviours wake only once all of it is built, so that serialized fields are set.
        internal static void Load(string name)
        {
            string outer = scene;
            scene = name;
            building = true;
            scenes[name]();
            building = false;
            foreach (GameObject root in objects.Where(o => o.scene == name && o.transform.parent == null).ToArray())
                Activate(root);
            scene = outer;
        }

        internal static void Unload(string name)
        {
            foreach (GameObject obj in objects.Where(o => o.scene == name).ToArray())
                obj.DestroyNow();
        }
    }

    // Done in the frame after it is asked for.
    public class AsyncOperation
    {
        readonly Action work;

        internal AsyncOperation(Action work)
        {
            this.work = work;
            Engine.operations.Add(this);
        }

        public bool isDone { get; private set; }

        internal void Complete()
        {
            work();
            isDone = true;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Additive
    }

    public static class SceneManager
    {
        /// <summary>
        /// The mode is ignored and the scene is built at once; Unity's LoadScene finishes the load
        /// in the next frame.
        /// </summary>
        public static void LoadScene(string sceneName, LoadSceneMode mode) => Engine.Load(sceneName);

        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode) => new AsyncOperation(() => Engine.Load(sceneName));

        public static AsyncOperation UnloadSceneAsync(string sceneName) => new AsyncOperation(() => Engine.Unload(sceneName));
    }
}
