using UnityEngine.SceneManagement;
using Zenject;

namespace NORLAVEX.Lobby.Loading.LoadingRules
{
    /// <summary>
    /// Loads one scene in place of the current ones, telling it which scene was left.
    /// </summary>
    public sealed class SingleLoadRule : ILoadingRule
    {
        public SingleLoadRule(string mainScene)
        {
            MainScene = mainScene;
        }

        public string MainScene { get; }

        public void Load(ZenjectSceneLoader sceneLoader)
        {
            var prevSceneName = SceneManager.GetActiveScene().name;
            sceneLoader.LoadScene(MainScene, LoadSceneMode.Single, container => container.Bind<string>().FromInstance(prevSceneName));
        }
    }
}
