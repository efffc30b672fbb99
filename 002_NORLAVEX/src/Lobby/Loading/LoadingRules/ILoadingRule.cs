/*
 * Declares a scene-loading rule: a main scene name and a Load step that uses Zenject's loader.
 */
using Zenject;

namespace NORLAVEX.Lobby.Loading.LoadingRules
{
    public interface ILoadingRule
    {
        string MainScene { get; }
        void Load(ZenjectSceneLoader sceneLoader);
    }
}
