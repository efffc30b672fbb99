using System;
using System.Collections.Generic;
using NORLAVEX.Installers;

using UnityEngine;
using UnityEngine.SceneManagement;
using Zenject;
using Object = UnityEngine.Object;

namespace NORLAVEX.Host
{
    /// <summary>
    /// What each scene holds, as the Unity scenes did: the installers of its SceneContext and the
    /// prefabs of its scene objects. A map scene holds its objects alone; a scene not in the table
    /// loads empty. Installers are named as the scene files name their components.
    /// </summary>
    public static class SceneTable
    {
        private const string ViewManager = "Scenes/ViewManager";

        private static readonly Dictionary<string, SceneContent> Scenes = new Dictionary<string, SceneContent>
        {
            {"Logo", new SceneContent("NORLAVEX.Lobby.Preloader.PreloaderInstaller")},
            {"Preloader", new SceneContent("NORLAVEX.Lobby.Preloader.PreloaderInstaller")},
            {"Loading", new SceneContent("NORLAVEX.Lobby.Loading.LoadingInstaller", ViewManager)},
            {"TransitionLoading", new SceneContent("NORLAVEX.Lobby.Installer.TransitionLoadingInstaller")},
            {"Lobby", new SceneContent("NORLAVEX.Lobby.LobbyMonoInstaller", ViewManager)},
            {"FindRoom", new SceneContent("NORLAVEX.Lobby.Installer.FindRoomInstaller", ViewManager)},
            {"Battle", new SceneContent("NORLAVEX.Battle.Installers.BattleMonoInstaller", ViewManager, "Scenes/FootstepManager")},
            {"BattleTutorial", new SceneContent("NORLAVEX.Tutorial.Battle.Installer.BattleTutorialMonoInstaller", ViewManager, "Scenes/FootstepManager",
                "Scenes/TutorialTerrain", "Scenes/TutorialLogic", "Scenes/BasicTutorial")},
            {"TestOffline", new SceneContent("NORLAVEX.Battle.Installers.TestOfflineMonoInstaller", ViewManager, "Scenes/FootstepManager", "Scenes/SpawnPoints",
                "Scenes/TestTerrain")},
            {"AnimationOffline", new SceneContent("NORLAVEX.Battle.Installers.AnimationOfflineMonoInstaller", ViewManager, "Scenes/FootstepManager",
                "Scenes/SpawnPoints", "Scenes/SpeedConfiguration", "Scenes/TestTerrain")},
            {"Map_Island", new SceneContent(null, "Scenes/MapTerrain")},
            {"Map_Desert", new SceneContent(null, "Scenes/MapTerrain")},
        };

        /// <summary>
        /// Builds the scene's objects inactive, runs its SceneContext so they are injected before their
        /// Awake, then activates them.
        /// </summary>
        public static void Build(Scene scene)
        {
            SceneContent content;
            if (!Scenes.TryGetValue(scene.name, out content))
            {
                return;
            }

            var contextObject = new GameObject("SceneContext");
            contextObject.SetActive(false);
            var roots = new List<GameObject> {contextObject};
            foreach (var path in content.Prefabs)
            {
                var prefab = Resources.Load<GameObject>(path);
                prefab.SetActive(false);
                var instance = Object.Instantiate(prefab);
                prefab.SetActive(true);
                instance.name = prefab.name;
                roots.Add(instance);
                // The level's markers (no behaviour of their own) are up when the context runs, as
                // in a loaded scene, so the installed parts find them.
                if (instance.GetComponentsInChildren<MonoBehaviour>(true).Length == 0)
                {
                    instance.SetActive(true);
                }
            }

            if (content.Installer != null)
            {
                var installer = (MonoInstaller) contextObject.AddComponent(typeof(ProjectInstaller).Assembly.GetType(content.Installer, true));
                contextObject.AddComponent<SceneContext>().Run(null, installer);
            }

            roots.ForEach(root => root.SetActive(true));
        }

        private sealed class SceneContent
        {
            public SceneContent(string installer, params string[] prefabs)
            {
                Installer = installer;
                Prefabs = prefabs;
            }

            public string Installer { get; }

            public string[] Prefabs { get; }
        }
    }
}
