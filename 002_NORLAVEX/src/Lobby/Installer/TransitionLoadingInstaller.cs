using JetBrains.Annotations;
using NORLAVEX.Lobby.Loading;
using NORLAVEX.Lobby.Loading.LoadingRules;
using Zenject;

namespace NORLAVEX.Lobby.Installer
{
    /// <summary>
    /// The transition scene between lobby and battle; the scene that loaded it hands on the rule of
    /// what comes next.
    /// </summary>
    public class TransitionLoadingInstaller : MonoInstaller
    {
        [Inject, UsedImplicitly] private readonly ILoadingRule _loadingRule;

        public override void InstallBindings()
        {
            Container.Bind<ILoadingRule>().FromInstance(_loadingRule);
            Container.BindInterfacesAndSelfTo<TransitionLoader>().AsSingle().NonLazy();
        }
    }
}
