using NORLAVEX.Factory;
using NORLAVEX.Lobby.Profile;
using NORLAVEX.Lobby.Rest.Proxies;
using NORLAVEX.Lobby.Screens;
using NORLAVEX.Lobby.Screens.Character;
using NORLAVEX.Lobby.Screens.Domain;
using NORLAVEX.Lobby.Services;
using NORLAVEX.Lobby.Signals;
using NORLAVEX.Lobby.Signals.Room;
using NORLAVEX.Lobby.Signals.Shop;
using NORLAVEX.Lobby.Waiting;
using Zenject;

namespace NORLAVEX.Lobby.Installer
{
    /// <summary>
    /// The Lobby scene's own models, factories, proxies and services, and the signals they and the
    /// lobby screens fire. The player's models, the REST client and the signals of project-wide
    /// objects come from the project installer.
    /// </summary>
    public class LobbyInstaller : Installer<LobbyInstaller>
    {
        public override void InstallBindings()
        {
            DeclareSignals();

            Container.Bind<ILobbyModel>().To<LobbyModel>().AsSingle();
            Container.Bind<ILobbyNotificationInfo>().To<LobbyNotificationInfo>().AsSingle();

            Container.Bind<IUiFactory>().To<UiFactory>().AsSingle();
            Container.Bind<IIconFactory>().To<IconFactory>().AsSingle();
            Container.Bind<IRewardFactory>().To<RewardFactory>().AsSingle();
            Container.Bind<LobbyCharacterPresenter>().FromComponentInNewPrefabResource("Views/LobbyCharacterPresenter").AsSingle();

            Container.Bind<IRewardProxy>().To<RewardProxy>().AsSingle();
            Container.Bind<IDailyBonusProxy>().To<DailyBonusProxy>().AsSingle();
            Container.Bind<ILeaderboardProxy>().To<LeaderboardProxy>().AsSingle();
            Container.Bind<ITeamProxy>().To<TeamProxy>().AsSingle();
            Container.Bind<IFacebookProxy>().To<FacebookProxy>().AsSingle();

            Container.Bind<IRewardService>().To<RewardService>().AsSingle();
            Container.Bind<IDailyBonusService>().To<DailyBonusService>().AsSingle();
            Container.BindInterfacesAndSelfTo<LeaderboardService>().AsSingle();
            Container.BindInterfacesAndSelfTo<TeamService>().AsSingle();

            Container.BindInterfacesTo<RewardApplier>().AsSingle();
            Container.BindInterfacesTo<RewardListener>().AsSingle();
            Container.BindInterfacesTo<LobbySignalListener>().AsSingle();
            Container.BindInterfacesTo<WaitingHandler>().AsSingle();
        }

        private void DeclareSignals()
        {
            Container.DeclareSignal<ButtonClickSignal>();
            Container.DeclareSignal<ChangeNameSignal>();
            Container.DeclareSignal<RewardUpdatedSignal>();
            Container.DeclareSignal<RewardTakenSignal>();
            Container.DeclareSignal<ItemTakenSignal>();
            Container.DeclareSignal<AttachmentTakenSignal>();
            Container.DeclareSignal<QuestRewardTakenSignal>();
            Container.DeclareSignal<SpecialOfferBoughtSignal>();
            Container.DeclareSignal<DailyBonusStartSignal>();
            Container.DeclareSignal<DailyBonusTakenSignal>();
            Container.DeclareSignal<NotEnoughMoneySignal>();
            Container.DeclareSignal<OpenCurrencyShopSignal>();
            Container.DeclareSignal<BattleEndSignal>();
            Container.DeclareSignal<FindRoomSignal>();
            Container.DeclareSignal<FindRoomFailSignal>();
            Container.DeclareSignal<ReconnectSignal>();
            Container.DeclareSignal<ReconnectFailSignal>();
            Container.DeclareSignal<FacebookFirstConnectSignal>();
            Container.DeclareSignal<FacebookLoginSignal>();
            Container.DeclareSignal<FacebookLogoutSignal>();
        }
    }
}
