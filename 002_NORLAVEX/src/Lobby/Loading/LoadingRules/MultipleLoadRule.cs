using UnityEngine.SceneManagement;
using Zenject;

namespace NORLAVEX.Lobby.Loading.LoadingRules
{
    /// <summary>
    /// Loads the map scene in place of the current ones, then the main scene beside it.
    /// </summary>
    public sealed class MultipleLoadRule : ILoadingRule
    {
        private readonly string _mapScene;

        public MultipleLoadRule(string mapScene, string mainScene)
        {
            _mapScene = mapScene;
            MainScene = mainScene;
        }

        public string MainScene { get; }

        public void Load(ZenjectSceneLoader sceneLoader)
        {
            var prevSceneName = SceneManager.GetActiveScene().name;
            sceneLoader.LoadScene(_mapScene, LoadSceneMode.Single);
            sceneLoader.LoadScene(MainScene, LoadSceneMode.Additive, container => container.Bind<string>().FromInstance(prevSceneName));
        }
    }
}
