/*
 * Registers every lobby-scene binding in one container: shared sub-installers first, then the
 * level-up signal, the statistics listener, the Facebook service and the lobby initializer.
 */
using NORLAVEX.Battle.Installers;
using NORLAVEX.Friends;
using NORLAVEX.Installers;
using NORLAVEX.Lobby.Boosters;
using NORLAVEX.Lobby.Installer;
using NORLAVEX.Lobby.Services;
using NORLAVEX.Lobby.Signals;
using NORLAVEX.Network.ErrorManager;
using NORLAVEX.Statistics;
using NORLAVEX.Tutorial.Lobby.Installer;
using Zenject;

namespace NORLAVEX.Lobby
{
	public class LobbyMonoInstaller : MonoInstaller
	{
		public override void InstallBindings()
	    {
			ViewManagerInstaller.Install(Container);
			NetworkErrorInstaller.Install(Container);
			LobbyInstaller.Install(Container);
		    FriendInstaller.Install(Container);
		    BattleLoadInstaller.Install(Container);
		    LobbyTutorialInstaller.Install(Container);
		    BoosterInstaller.Install(Container);

		    // The lobby's statistics: the level reached fires LevelupSignal, the listener sends the events.
		    Container.DeclareSignal<LevelupSignal>();
		    Container.BindInterfacesTo<LobbyStatisticsListener>().AsSingle();

		    // The self binding lets LobbyInitializer inject this concrete service through
		    // IFacebookService.
		    Container.BindInterfacesAndSelfTo<FacebookService>().AsSingle();
		    // NonLazy builds the initializer at container start, and its interface binding makes
		    // Zenject call Initialize and Dispose.
		    Container.BindInterfacesAndSelfTo<LobbyInitializer>().AsSingle().NonLazy();
	    }
	}
}
