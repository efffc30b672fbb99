using NORLAVEX.Lobby.Rest.Proxies;
using NORLAVEX.Lobby.Screens;
using NORLAVEX.Lobby.Services;
using NORLAVEX.Lobby.Signals.Room;
using Zenject;

namespace NORLAVEX.Battle.Installers
{
    /// <summary>
    /// Leaving the lobby for a battle: matchmaking (entering a room, the status of the player's
    /// battle and rejoining it), the loader that opens the transition scene when a room is entered,
    /// and the signals that start it.
    /// </summary>
    public class BattleLoadInstaller : Installer<BattleLoadInstaller>
    {
        public override void InstallBindings()
        {
            Container.DeclareSignal<RoomEnterSignal>();
            Container.DeclareSignal<TutorialEnterSignal>();
            Container.Bind<ITorderiaProxy>().To<TorderiaProxy>().AsSingle();
            Container.BindInterfacesTo<TorderiaService>().AsSingle();
            Container.BindInterfacesTo<LobbyService>().AsSingle();
            Container.BindInterfacesTo<LobbyTorderiaChecker>().AsSingle();
            Container.BindInterfacesAndSelfTo<BattleLoader>().AsSingle();
        }
    }
}
