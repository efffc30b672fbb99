using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using GameServer;
using NORLAVEX.Core.ZenjectUi;
using NORLAVEX.Host;
using UnityEngine;
using Xunit;
using Zenject;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace NORLAVEX.Tests
{
    /// <summary>
    /// The game server stand-in on a free port and the game started against it, as the README's two
    /// commands do, with fresh PlayerPrefs and files.
    /// </summary>
    public sealed class GameSession : IDisposable
    {
        public GameSession(string minVersion = "1.0.0")
        {
            Server = StartServer(minVersion);
            PlayerPrefs.DeleteAll();
            Application.persistentDataPath = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "norlavex-test-" + Guid.NewGuid())).FullName;
        }

        public Server Server { get; private set; }

        public DiContainer Project => ProjectContext.Instance.Container;

        public DiContainer Scene => Find<SceneContext>().Container;

        public IViewManager ViewManager()
        {
            return Scene.Resolve<IViewManager>();
        }

        public void Start(string scene = "Loading")
        {
            Game.Start(scene);
        }

        /// <summary>
        /// Ends the game and starts it again, keeping PlayerPrefs and files as a restart of the app does.
        /// </summary>
        public void Restart(string scene = "Loading")
        {
            Game.Stop();
            Game.Start(scene);
        }

        /// <summary>
        /// Replaces the server by a new one on another port, which knows no account.
        /// </summary>
        public void RestartServer()
        {
            Server.Stop();
            Server = StartServer(Server.MinVersion.ToString());
        }

        public T WaitFor<T>(double seconds = 20) where T : Component
        {
            Assert.True(Game.RunUntil(() => Find<T>() != null, seconds), typeof(T).Name + " did not open");
            return Find<T>();
        }

        public static T Find<T>() where T : Component
        {
            return Object.FindObjectsOfType<T>().LastOrDefault(c => c.gameObject.activeInHierarchy);
        }

        public void Dispose()
        {
            Game.Stop();
            Server.Stop();
        }

        private static Server StartServer(string minVersion)
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint) listener.LocalEndpoint).Port;
            listener.Stop();
            var server = new Server(port, minVersion, null);
            server.Start();
            new Thread(server.Run) {IsBackground = true}.Start();
            Environment.SetEnvironmentVariable("NORLAVEX_REST_HOST", server.RestBaseUrl);
            return server;
        }
    }
}
