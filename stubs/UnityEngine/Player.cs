// Stand-in for the Unity player loop (Unity engine): the host-facing frame loop, message dispatch, object registry,
// input feed and PlayerPrefs file. Namespace UnityEngine.StandIn is the stand-in's own, for the host.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine.StandIn
{
    internal enum Message
    {
        Awake,
        OnEnable,
        OnDisable,
        Start,
        Update,
        FixedUpdate,
        LateUpdate,
        OnDestroy,
        OnApplicationPause,
        OnApplicationQuit
    }

    public static class Player
    {
        private static readonly List<GameObject> GameObjects = new List<GameObject>();
        private static readonly List<MonoBehaviour> Behaviours = new List<MonoBehaviour>();
        private static readonly List<Object> DestroyQueue = new List<Object>();
        private static readonly Dictionary<Type, MethodInfo[]> MessageCache = new Dictionary<Type, MethodInfo[]>();
        private static string _resourcesRoot;
        private static float _fixedAccumulator;

        // Folder that Resources.Load reads: Resources beside the program, else 002_NORLAVEX/Resources found upwards.
        // Setting it (again) rereads the manifest and drops loaded prefabs.
        public static string ResourcesRoot
        {
            get { return _resourcesRoot ?? (_resourcesRoot = FindResourcesRoot()); }
            set
            {
                _resourcesRoot = value;
                Resources.Reload();
            }
        }

        public static bool InFrame { get; private set; }

        // Set by Application.Quit(), which also raises QuitCalled.
        public static bool QuitRequested { get; private set; }

        public static event Action QuitCalled;

        // Exceptions thrown by messages and coroutines: logged and swallowed, as Unity does, and reported here.
        public static event Action<Exception> MessageException;

        // Every live root GameObject of every loaded scene (DontDestroyOnLoad ones included), in creation order.
        public static GameObject[] RootGameObjects => GameObjects.FindAll(go => !go.Destroyed && go.transform.parent == null).ToArray();

        // One frame: Time, Start, FixedUpdate and the physics step per whole fixed step, Update, coroutines, LateUpdate, queued destroys,
        // then scene loads asked for during the frame.
        public static void Frame(float deltaTime)
        {
            InFrame = true;
            try
            {
                Time.BeginFrame(deltaTime);
                Input.BeginFrame();
                foreach (MonoBehaviour mb in Behaviours.ToArray())
                {
                    if (!mb.Started && mb.LiveEnabled && !mb.Destroyed)
                    {
                        mb.Started = true;
                        Send(mb, Message.Start);
                    }
                }
                _fixedAccumulator += Time.deltaTime;
                for (int steps = 0; _fixedAccumulator >= Time.fixedDeltaTime && steps < 20; steps++)
                {
                    _fixedAccumulator -= Time.fixedDeltaTime;
                    Time.InFixedStep = true;
                    Broadcast(Message.FixedUpdate);
                    Physics.Simulate(Time.fixedDeltaTime);
                    Time.InFixedStep = false;
                }
                _fixedAccumulator = Math.Min(_fixedAccumulator, Time.fixedDeltaTime);
                Broadcast(Message.Update);
                foreach (MonoBehaviour mb in Behaviours.ToArray())
                {
                    if (mb.Coroutines.Count > 0 && !mb.Destroyed)
                    {
                        mb.StepCoroutines();
                    }
                }
                Broadcast(Message.LateUpdate);
                while (DestroyQueue.Count > 0)
                {
                    Object obj = DestroyQueue[0];
                    DestroyQueue.RemoveAt(0);
                    Object.DestroyImmediate(obj);
                }
                SceneManager.RunPendingLoads();
                Behaviours.RemoveAll(b => b.Destroyed);
            }
            finally
            {
                Time.InFixedStep = false;
                InFrame = false;
            }
        }

        // Input for the next frame: Input.GetKeyDown(key) is true during it, GetKeyUp during the one after.
        public static void PressKey(KeyCode key) => Input.Press(key);

        // A touch / left click at a screen position for the next frame (mouse button down, one touch Began).
        public static void Tap(Vector2 screenPosition) => Input.Tap(screenPosition);

        // OnApplicationPause(paused) to every live behaviour, as when a phone app goes to the background.
        public static void ApplicationPause(bool paused) => SendToAll(Message.OnApplicationPause, paused);

        // OnApplicationQuit to every live behaviour; the host calls it before it exits.
        public static void ApplicationQuit() => SendToAll(Message.OnApplicationQuit, null);

        // PlayerPrefs as text lines "key<TAB>int|float|string<TAB>value" (tab, newline, backslash escaped).
        public static void SavePrefs(string path) => File.WriteAllLines(path, PlayerPrefs.ToLines());

        public static void LoadPrefs(string path)
        {
            if (File.Exists(path))
            {
                PlayerPrefs.FromLines(File.ReadAllLines(path));
            }
        }

        internal static void RaiseQuit()
        {
            QuitRequested = true;
            QuitCalled?.Invoke();
        }

        private static void Broadcast(Message message)
        {
            foreach (MonoBehaviour mb in Behaviours.ToArray())
            {
                if (mb.Started && mb.LiveEnabled && !mb.Destroyed)
                {
                    Send(mb, message);
                }
            }
        }

        private static void SendToAll(Message message, object arg)
        {
            foreach (MonoBehaviour mb in Behaviours.ToArray())
            {
                if (mb.LiveEnabled && !mb.Destroyed)
                {
                    Send(mb, message, arg);
                }
            }
        }

        internal static void Register(GameObject go) => GameObjects.Add(go);
        internal static void Unregister(GameObject go) => GameObjects.Remove(go);
        internal static void Register(MonoBehaviour mb) => Behaviours.Add(mb);
        internal static List<GameObject> LiveGameObjects() => GameObjects.FindAll(go => !go.Destroyed);
        internal static void QueueDestroy(Object obj) => DestroyQueue.Add(obj);

        // Live components (or GameObjects) of a type on objects active in hierarchy, in creation order.
        internal static IEnumerable<Object> FindLive(Type type)
        {
            foreach (GameObject go in LiveGameObjects())
            {
                if (go.activeInHierarchy)
                {
                    if (type.IsInstanceOfType(go))
                    {
                        yield return go;
                    }
                    foreach (Component c in go.Components.FindAll(type.IsInstanceOfType))
                    {
                        yield return c;
                    }
                }
            }
        }

        internal static void Send(MonoBehaviour mb, Message message, object arg = null)
        {
            MethodInfo method = Messages(mb.GetType())[(int)message];
            try
            {
                method?.Invoke(mb, method.GetParameters().Length == 0 ? null : new[] { arg });
            }
            catch (TargetInvocationException e)
            {
                ReportException(e.InnerException ?? e);
            }
        }

        internal static void ReportException(Exception e)
        {
            Debug.LogException(e);
            MessageException?.Invoke(e);
        }

        // Message methods by name (private or public, the most derived declaration), cached per type.
        private static MethodInfo[] Messages(Type type)
        {
            MethodInfo[] methods;
            if (!MessageCache.TryGetValue(type, out methods))
            {
                methods = new MethodInfo[Enum.GetValues(typeof(Message)).Length];
                for (int i = 0; i < methods.Length; i++)
                {
                    for (Type t = type; t != typeof(MonoBehaviour) && methods[i] == null; t = t.BaseType)
                    {
                        methods[i] = Array.Find(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                            m => m.Name == ((Message)i).ToString() && !m.IsAbstract
                                && m.GetParameters().Length == ((Message)i == Message.OnApplicationPause ? 1 : 0));
                    }
                }
                MessageCache[type] = methods;
            }
            return methods;
        }

        private static string FindResourcesRoot()
        {
            string here = Path.Combine(AppContext.BaseDirectory, "Resources");
            for (DirectoryInfo dir = new DirectoryInfo(AppContext.BaseDirectory); dir != null && !Directory.Exists(here); dir = dir.Parent)
            {
                string candidate = Path.Combine(dir.FullName, "002_NORLAVEX", "Resources");
                if (Directory.Exists(candidate))
                {
                    return candidate;
                }
            }
            return here;
        }
    }
}
