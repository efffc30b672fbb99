// Stand-in for UnityEngine.SceneManagement (Unity engine): scenes as named groups of root objects; LoadScene
// unloads (Single) and hands the new scene to the host's SceneBuilder.
using System;
using System.Collections.Generic;
using UnityEngine.StandIn;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single = 0,
        Additive = 1
    }

    internal sealed class SceneData
    {
        public readonly string Name;

        public SceneData(string name)
        {
            Name = name;
        }
    }

    public struct Scene
    {
        private readonly SceneData _data;

        internal Scene(SceneData data)
        {
            _data = data;
        }

        public string name => _data?.Name;
        public bool IsValid() => _data != null;

        public GameObject[] GetRootGameObjects()
        {
            SceneData data = _data;
            return Array.FindAll(Player.RootGameObjects, go => go.Scene == data);
        }

        public static bool operator ==(Scene a, Scene b) => a._data == b._data;
        public static bool operator !=(Scene a, Scene b) => a._data != b._data;
        public override bool Equals(object obj) => obj is Scene && (Scene)obj == this;
        public override int GetHashCode() => _data == null ? 0 : _data.GetHashCode();
    }

    public static class SceneManager
    {
        private static readonly List<KeyValuePair<string, LoadSceneMode>> Pending = new List<KeyValuePair<string, LoadSceneMode>>();
        private static SceneData _active;
        private static SceneData _dontDestroy;

        // Host hook: fills a newly loaded scene (installers, scene components); called once the scene is active.
        public static Action<Scene> SceneBuilder;

        // Objects made before the first LoadScene go to a scene named "Startup".
        internal static SceneData ActiveScene => _active ?? (_active = new SceneData("Startup"));
        internal static SceneData DontDestroyScene => _dontDestroy ?? (_dontDestroy = new SceneData("DontDestroyOnLoad"));

        public static Scene GetActiveScene() => new Scene(ActiveScene);

        public static void LoadScene(string sceneName) => LoadScene(sceneName, LoadSceneMode.Single);

        // At the end of the current frame when called inside Player.Frame, at once otherwise.
        public static void LoadScene(string sceneName, LoadSceneMode mode)
        {
            Pending.Add(new KeyValuePair<string, LoadSceneMode>(sceneName, mode));
            if (!Player.InFrame)
            {
                RunPendingLoads();
            }
        }

        internal static void RunPendingLoads()
        {
            while (Pending.Count > 0)
            {
                KeyValuePair<string, LoadSceneMode> next = Pending[0];
                Pending.RemoveAt(0);
                if (next.Value == LoadSceneMode.Single)
                {
                    foreach (GameObject root in Player.RootGameObjects)
                    {
                        if (root.Scene != _dontDestroy)
                        {
                            Object.DestroyImmediate(root);
                        }
                    }
                }
                _active = new SceneData(next.Key);
                SceneBuilder?.Invoke(new Scene(_active));
            }
        }
    }
}
