using System;
using NORLAVEX.Battle.Signals.Domain;
using NORLAVEX.Build;
using NORLAVEX.Core.Store;
using NORLAVEX.DesignModel;
using NORLAVEX.Lobby.Profile;
using NORLAVEX.Lobby.Rest;
using NORLAVEX.Lobby.Rest.Cdn;
using NORLAVEX.Lobby.Rest.Configuration;
using NORLAVEX.Lobby.Rest.Proxies;
using NORLAVEX.Lobby.Room;
using NORLAVEX.Lobby.Services;
using NORLAVEX.Lobby.Signals;
using NORLAVEX.Statistics;
using NORLAVEX.Lobby.RateUs;
using NORLAVEX.Notifications;
using NORLAVEX.Notifications.Commands;
using NORLAVEX.Services;
using NORLAVEX.Tutorial.Model;
using NORLAVEX.Tutorial.Rest.Proxies;
using NORLAVEX.Tutorial.Services;
using NORLAVEX.Tutorial.Signals;
using Zenject;

namespace NORLAVEX.Installers
{
    /// <summary>
    /// Project-wide bindings, alive across scene loads: the player's models, the design data, the REST
    /// client with its configurations, the proxies and services the Loading scene uses and the Lobby
    /// reads, and the signals these objects fire or subscribe. A scene must not declare these signals
    /// again: its own declaration would hide the project one from its subscribers.
    /// </summary>
    public class ProjectInstaller : Installer<ProjectInstaller>
    {
        /// <summary>
        /// Overrides the address of the first (metadata) call, e.g. "http://127.0.0.1:5080/api/";
        /// without it the build environment's address is used.
        /// </summary>
        public const string RestHostVariable = "NORLAVEX_REST_HOST";

        public override void InstallBindings()
        {
            DeclareSignals();

            Container.BindInterfacesAndSelfTo<ProjectInitializer>().AsSingle().NonLazy();

            Container.BindInterfacesAndSelfTo<Token>().AsSingle();
            Container.BindInterfacesAndSelfTo<LobbyProfileModel>().AsSingle();
            Container.BindInterfacesAndSelfTo<LobbyMetaModel>().AsSingle();
            Container.BindInterfacesAndSelfTo<WalletModel>().AsSingle();
            Container.Bind<ICharacterStatisticsModel>().To<CharacterStatisticsModel>().AsSingle();
            Container.BindInterfacesAndSelfTo<DesignSnapshot>().AsSingle();
            // The room the lobby entered; the battle scenes read it after the lobby is gone.
            Container.BindInterfacesAndSelfTo<RoomModel>().AsSingle();
            // Where the battle runs; the lobby's room checker fills it, the battle scene reads it.
            Container.Bind<IBattleInfo>().To<BattleInfo>().AsSingle();

            Container.BindInterfacesAndSelfTo<RestClient>().AsSingle();
            Container.Bind<IRestConfiguration>().FromMethod(c => new RestConfiguration(BootstrapHost())).AsSingle();
            Container.Bind<ICdnConfiguration>().To<CdnConfiguration>().AsSingle();

            Container.Bind<IMetadataProxy>().To<MetadataProxy>().AsSingle();
            Container.BindInterfacesTo<AuthenticationProxy>().AsSingle();
            Container.BindInterfacesTo<CharacterProxy>().AsSingle();
            Container.BindInterfacesTo<OutfitProxy>().AsSingle();
            Container.BindInterfacesTo<UpgradeProxy>().AsSingle();
            Container.Bind<ICdnProxy>().To<CdnProxy>().AsSingle();

            Container.Bind<IMetadataService>().To<MetadataService>().AsSingle();
            Container.BindInterfacesTo<AuthenticationService>().AsSingle();
            Container.Bind<ICdnService>().To<CdnService>().AsSingle();
            Container.BindInterfacesTo<CharacterService>().AsSingle();

            // Tutorial progress outlives the lobby and battle scenes that read and complete it.
            Container.Bind<TutorialProgressModel>().AsSingle();
            Container.BindInterfacesTo<TutorialProxy>().AsSingle();
            Container.BindInterfacesTo<PingProxy>().AsSingle();
            Container.Bind<TutorialService>().AsSingle();

            // Statistics live as long as the app: the service with its adapters, the listener turning the
            // project's signals into events, the minutes played, and the counters kept on the server.
            Container.BindInterfacesAndSelfTo<StatisticsService>().AsSingle();
            Container.BindInterfacesTo<StatisticsListener>().AsSingle();
            Container.BindInterfacesTo<TimeTracker>().AsSingle();
            Container.Bind<IClientCacheProxy>().To<ClientCacheProxy>().AsSingle();
            Container.Bind<ILobbyStatisticsProxy>().To<LobbyStatisticsProxy>().AsSingle();
            Container.Bind<ILobbyStatisticsService>().To<LobbyStatisticsService>().AsSingle();

            // The app store lives as long as the app: it is initialized once.
            Container.Bind<IPurchaseService>().To<UnityPurchaseService>().AsSingle();
            Container.Bind<IPurchaseController>().To<PurchaseController>().AsSingle();

            // Play time, local reminders and push live as long as the app, their objects under this context.
            Container.Bind<IPlaytimeTracker>().To<PlaytimeTracker>().FromComponentInNewPrefabResource("Prefabs/PlaytimeTracker")
                .UnderTransform(ProjectContext.Instance.transform).AsSingle();
            Container.BindInterfacesTo<NotificationManager>().AsSingle();
            Container.BindInterfacesTo<SendNotificationCommand>().AsSingle();
            Container.Bind<LocalNotificationsScheduler>().FromComponentInNewPrefabResource("Prefabs/LocalNotificationsScheduler")
                .UnderTransform(ProjectContext.Instance.transform).AsSingle().NonLazy();
            Container.BindInterfacesTo<PushNotificationsService>().AsSingle();
        }

        private void DeclareSignals()
        {
            Container.DeclareSignal<StartLoadGameSignal>();
            Container.DeclareSignal<LoadingProgressSignal>();
            Container.DeclareSignal<LoadingFailSignal>();
            Container.DeclareSignal<EndpointsReadySignal>();
            Container.DeclareSignal<AuthenticateSignal>();
            Container.DeclareSignal<PlayerRegisteredSignal>();
            Container.DeclareSignal<PlayerAuthenticatedSignal>();
            Container.DeclareSignal<DesignModelLoadedSignal>();
            Container.DeclareSignal<DesignModelReadySignal>();
            Container.DeclareSignal<LocalizationLoadedSignal>();
            Container.DeclareSignal<LocalizationReadySignal>();
            Container.DeclareSignal<LobbyProfileLoadedSignal>();
            Container.DeclareSignal<UpgradeCompleteSignal>();
            Container.DeclareSignal<NetworkErrorSignal>();
            Container.DeclareSignal<BeginWaitingSignal>();
            Container.DeclareSignal<EndWaitingSignal>();
            Container.DeclareSignal<TimeInGameSignal>();
            // Fired in the battle scenes, heard by the statistics and the lobby.
            Container.DeclareSignal<BattleEndSignal>();
            Container.DeclareSignal<CompleteBattleTutorialSignal>();
            Container.DeclareSignal<SendNotificationSignal>();
        }

        private static Uri BootstrapHost()
        {
            var restHost = System.Environment.GetEnvironmentVariable(RestHostVariable);
            if (string.IsNullOrEmpty(restHost))
            {
                restHost = new Build.Environment.Environment(BuildInfo.Load().Environment).Url;
            }

            return new Uri(restHost);
        }
    }
}
