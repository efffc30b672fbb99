using NORLAVEX.Battle.Developer;
using NORLAVEX.Battle.Network.LiteNet;
using NORLAVEX.Battle.Signals.Domain;
using NORLAVEX.Installers;
using NORLAVEX.Lobby.Profile;
using Zenject;

namespace NORLAVEX.Battle.Installers
{
    /// <summary>
    /// A test scene's battle without a battle server: the view manager, the battle, and the offline
    /// client T with the server simulation inside it. The battle is the signed-in player's own, so
    /// the scene's battle info names his character as the local player.
    /// </summary>
    public abstract class OfflineBattleMonoInstaller<T> : MonoInstaller where T : OfflineClient
    {
        public override void InstallBindings()
        {
            ViewManagerInstaller.Install(Container);
            BattleInstaller.Install(Container);
            Container.Bind<IBattleInfo>().FromMethod(context =>
                new BattleInfo {CharacterId = context.Container.Resolve<ILobbyProfileModel>().CharacterId.Value}).AsSingle();
            Container.BindInterfacesAndSelfTo<ServerSimulation>().AsSingle();
            Container.BindInterfacesAndSelfTo<T>().AsSingle();
        }
    }

    /// <summary>
    /// The TestOffline scene: the player and a patrolling bot (TestOfflineClient).
    /// </summary>
    public class TestOfflineMonoInstaller : OfflineBattleMonoInstaller<TestOfflineClient>
    {
    }

    /// <summary>
    /// The AnimationOffline scene: the player, two bots and every weapon to pick up
    /// (AnimationOfflineClient).
    /// </summary>
    public class AnimationOfflineMonoInstaller : OfflineBattleMonoInstaller<AnimationOfflineClient>
    {
    }
}
