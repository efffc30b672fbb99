using NORLAVEX.Installers;
using NORLAVEX.Network.ErrorManager;
using Zenject;

namespace NORLAVEX.Lobby.Loading
{
    /// <summary>
    /// The Loading scene: the view manager (for the error popups), the network error routing and the
    /// loading flow.
    /// </summary>
    public class LoadingInstaller : MonoInstaller
    {
        public override void InstallBindings()
        {
            ViewManagerInstaller.Install(Container);
            NetworkErrorInstaller.Install(Container);
            Container.BindInterfacesAndSelfTo<LoadingInitializer>().AsSingle().NonLazy();
        }
    }
}
