using NORLAVEX.Installers;
using NORLAVEX.Lobby.Rest.Proxies;
using NORLAVEX.Lobby.Room;
using NORLAVEX.Lobby.Services;
using NORLAVEX.Lobby.Signals.Room;
using NORLAVEX.Network.ErrorManager;
using Zenject;

namespace NORLAVEX.Lobby.Installer
{
    /// <summary>
    /// The FindRoom scene, between the lobby and the battle: the entered room's status is polled
    /// until its battle starts (then the map and the battle scene load) or the room fails (then the
    /// lobby loads again).
    /// </summary>
    public class FindRoomInstaller : MonoInstaller
    {
        public override void InstallBindings()
        {
            ViewManagerInstaller.Install(Container);
            NetworkErrorInstaller.Install(Container);
            Container.DeclareSignal<FindRoomSignal>();
            Container.Bind<ITorderiaProxy>().To<TorderiaProxy>().AsSingle();
            Container.BindInterfacesTo<TorderiaService>().AsSingle();
            Container.BindInterfacesTo<RoomStatusChecker>().AsSingle().NonLazy();
        }
    }
}
