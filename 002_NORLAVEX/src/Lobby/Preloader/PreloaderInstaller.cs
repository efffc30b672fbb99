using Zenject;

namespace NORLAVEX.Lobby.Preloader
{
    /// <summary>
    /// The first scene's bindings: the preloader that moves on to the Loading scene.
    /// </summary>
    public class PreloaderInstaller : MonoInstaller
    {
        public override void InstallBindings()
        {
            Container.BindInterfacesAndSelfTo<PreloaderInitializer>().AsSingle().NonLazy();
        }
    }
}
