using NORLAVEX.Lobby.Signals.Room;
using Zenject;

namespace NORLAVEX.Battle.Installers
{
    /// <summary>
    /// Leaving the lobby for a battle: the loader that opens the transition scene when a room is
    /// entered, and the signals that start it.
    /// </summary>
    public class BattleLoadInstaller : Installer<BattleLoadInstaller>
    {
        public override void InstallBindings()
        {
            Container.DeclareSignal<RoomEnterSignal>();
            Container.DeclareSignal<TutorialEnterSignal>();
            Container.BindInterfacesAndSelfTo<BattleLoader>().AsSingle();
        }
    }
}
