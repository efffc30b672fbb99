/*
 * Registers what the Lobby scene adds on top of the project container: lobby models, UI and reward
 * factories, REST proxies with the services and checkers over them, listeners, and the mail and
 * promo features. It also registers the market and store services and the pools and factories for
 * list items. Each Bind call uses AsSingle, so each class gives one shared instance in the
 * container this installer fills. The only branch is the IIapMarketProxy binding, which depends on
 * the build environment read during installation.
 */
using NORLAVEX.Factory;
using NORLAVEX.Lobby.Profile;
using NORLAVEX.Lobby.Rest.Api;
using NORLAVEX.Lobby.Rest.Proxies;
using NORLAVEX.Lobby.Screens;
using NORLAVEX.Lobby.Screens.Character;
using NORLAVEX.Lobby.Screens.Domain;
using NORLAVEX.Lobby.Screens.Leaderboard;
using NORLAVEX.Lobby.Screens.Quests;
using NORLAVEX.Lobby.Services;
using NORLAVEX.Lobby.Signals;
using NORLAVEX.Lobby.Signals.Room;
using NORLAVEX.Lobby.Signals.Shop;
using NORLAVEX.Lobby.Waiting;
using NORLAVEX.Build;
using NORLAVEX.Core.Market;
using NORLAVEX.Lobby.Market;
using NORLAVEX.Lobby.Popups.Inventory;
using NORLAVEX.Lobby.Screens.Shop;
using NORLAVEX.Lobby.Screens.Workshop;
using NORLAVEX.Lobby.Screens.Workshop.Materials;
using NORLAVEX.Lobby.Mailbox;
using NORLAVEX.Lobby.RateUs;
using NORLAVEX.Lobby.Services.Stores;
using NORLAVEX.Pool;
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
            // Signals are declared in this container. Zenject's SignalBus throws on firing a
            // signal that neither this container nor a parent declares.
            DeclareSignals();

            // This is lobby-only state; the player's profile and wallet models are bound by the
            // project installer and outlive this scene.
            Container.Bind<ILobbyModel>().To<LobbyModel>().AsSingle();
            Container.Bind<ILobbyNotificationInfo>().To<LobbyNotificationInfo>().AsSingle();

            // IconFactory can be resolved both as its class and through its interfaces, while the
            // other factories can only be resolved through their interface.
            Container.Bind<IUiFactory>().To<UiFactory>().AsSingle();
            Container.BindInterfacesAndSelfTo<IconFactory>().AsSingle();
            Container.Bind<IRewardFactory>().To<RewardFactory>().AsSingle();
            // The presenter is a component on a prefab loaded from Resources, and AsSingle makes
            // it one instance per container.
            Container.Bind<LobbyCharacterPresenter>().FromComponentInNewPrefabResource("Views/LobbyCharacterPresenter").AsSingle();

            // Each proxy is bound to its interface only, so services depend on the interface and
            // another class can be swapped in, as the IIapMarketProxy binding below does.
            Container.Bind<IRewardProxy>().To<RewardProxy>().AsSingle();
            Container.Bind<IDailyBonusProxy>().To<DailyBonusProxy>().AsSingle();
            Container.Bind<ILeaderboardProxy>().To<LeaderboardProxy>().AsSingle();
            Container.Bind<ITeamProxy>().To<TeamProxy>().AsSingle();
            Container.Bind<IFacebookProxy>().To<FacebookProxy>().AsSingle();
            Container.Bind<IQuestsProxy>().To<QuestsProxy>().AsSingle();

            Container.Bind<IRewardService>().To<RewardService>().AsSingle();
            Container.Bind<IDailyBonusService>().To<DailyBonusService>().AsSingle();
            // LeaderboardService and TeamService are also bound as their own classes, for
            // consumers that ask for the class. LobbySquadChecker and QuestsUpdateChecker can only
            // be reached through their interfaces.
            Container.BindInterfacesAndSelfTo<LeaderboardService>().AsSingle();
            Container.BindInterfacesAndSelfTo<TeamService>().AsSingle();
            Container.BindInterfacesTo<LobbySquadChecker>().AsSingle();
            Container.Bind<IQuestsService>().To<QuestsService>().AsSingle();
            Container.BindInterfacesTo<QuestsUpdateChecker>().AsSingle();

            // These four have no binding under their own class, so nothing can inject them
            // directly; they are reached only through the interfaces they implement.
            Container.BindInterfacesTo<RewardApplier>().AsSingle();
            Container.BindInterfacesTo<RewardListener>().AsSingle();
            Container.BindInterfacesTo<LobbySignalListener>().AsSingle();
            Container.BindInterfacesTo<WaitingHandler>().AsSingle();

            // Mail, promo codes, pin codes and rate us.
            Container.Bind<IMailboxProxy>().To<MailboxProxy>().AsSingle();
            Container.Bind<IMailboxService>().To<MailboxService>().AsSingle();
            // Mailbox list items come from a memory pool, so items that are despawned are reused
            // by later spawns instead of being instantiated again.
            Container.BindMemoryPool<MailboxListItem, MailboxItemPool>().FromComponentInNewPrefabResource("Prefabs/Items/MailboxListItem");
            Container.Bind<IPromoProxy>().To<PromoProxy>().AsSingle();
            Container.Bind<IPromoService>().To<PromoService>().AsSingle();
            Container.Bind<IPincodeProxy>().To<PincodeProxy>().AsSingle();
            Container.Bind<IPincodeService>().To<PincodeService>().AsSingle();
            Container.Bind<IRateUsProxy>().To<RateUsProxy>().AsSingle();
            Container.Bind<IRateUsService>().To<RateUsService>().AsSingle();
            Container.Bind<IRateUsModel>().To<RateUsModel>().AsSingle();
            Container.BindInterfacesTo<RateUsBootstrap>().AsSingle();

            // Market, stores, craft, materials, outfits, status notifications.
            Container.Bind<IMarketProxy>().To<MarketProxy>().AsSingle();
            Container.Bind<ICraftProxy>().To<CraftProxy>().AsSingle();
            Container.Bind<IMaterialProxy>().To<MaterialProxy>().AsSingle();
            // The environment is read at install time. Only a value equal to "dev", compared
            // case-sensitively, selects DevIapMarketProxy; any other value, null included, selects
            // GooglePlayIapMarketProxy.
            if (BuildInfo.Load().Environment == "dev")
            {
                Container.Bind<IIapMarketProxy>().To<DevIapMarketProxy>().AsSingle();
            }
            else
            {
                Container.Bind<IIapMarketProxy>().To<GooglePlayIapMarketProxy>().AsSingle();
            }

            // LobbyMarketService and MaterialService are bound as both class and interfaces. The
            // store services below have no interface binding and are injected by class.
            Container.BindInterfacesAndSelfTo<LobbyMarketService>().AsSingle();
            Container.Bind<IMarketBuilder>().To<LobbyMarketBuilder>().AsSingle();
            Container.BindInterfacesTo<PurchaseInitializer>().AsSingle();
            Container.Bind<IStoreService>().To<StoreService>().AsSingle();
            Container.Bind<SoftCurrencyStoreService>().AsSingle();
            Container.Bind<HardCurrencyStoreService>().AsSingle();
            Container.Bind<SpecialOfferStoreService>().AsSingle();
            Container.Bind<DailyDealStoreService>().AsSingle();
            Container.Bind<ICraftService>().To<CraftService>().AsSingle();
            Container.BindInterfacesAndSelfTo<MaterialService>().AsSingle();
            Container.Bind<IOutfitService>().To<OutfitService>().AsSingle();
            Container.Bind<WorkshopService>().AsSingle();
            Container.Bind<UpgradesFactory>().AsSingle();
            // StatusNotificationService and LobbyOutfitCraftChecker are interface-only, while
            // SpecialOfferChecker can also be resolved as its class.
            Container.BindInterfacesTo<StatusNotificationService>().AsSingle();
            Container.BindInterfacesTo<LobbyOutfitCraftChecker>().AsSingle();
            Container.BindInterfacesAndSelfTo<SpecialOfferChecker>().AsSingle();

            // Each memory pool pairs an item type with its pool class and prefab path. A new item
            // instantiates its Resources prefab, and a despawned item is kept for the next spawn.
            Container.BindMemoryPool<WorkshopListItem, WorkshopItemPool>().FromComponentInNewPrefabResource("Prefabs/Items/WorkshopListItem");
            Container.BindMemoryPool<RequiredMaterialListItem, RequiredMaterialItemPool>().FromComponentInNewPrefabResource("Prefabs/Items/RequiredMaterialListItem");
            Container.BindMemoryPool<Screens.BattleInfo.Weapons.WeaponListItem, WeaponItemPool>().FromComponentInNewPrefabResource("Prefabs/Items/WeaponListItem");
            Container.BindMemoryPool<Screens.BattleInfo.Kits.KitListItem, KitItemPool>().FromComponentInNewPrefabResource("Prefabs/Items/KitListItem");
            Container.BindMemoryPool<Screens.BattleInfo.Accessories.AccessoryListItem, AccessoryItemPool>().FromComponentInNewPrefabResource("Prefabs/Items/AccessoryListItem");
            Container.BindMemoryPool<InventoryItem, ListPool>().FromComponentInNewPrefabResource("Prefabs/Items/InventoryItem");
            Container.BindMemoryPool<LeaderboardItem, LeaderboardItemPool>().FromComponentInNewPrefabResource("Prefabs/Items/LeaderboardItem");
            Container.BindMemoryPool<SpecialOfferItem, SpecialOfferItemPool>().FromComponentInNewPrefabResource("Prefabs/Items/SpecialOfferItem");
            // Unlike the pools above, these factories instantiate a new prefab copy on every
            // Create and keep nothing for reuse.
            Container.BindFactory<HardCurrencyBundleItem, HardCurrencyItemFactory>().FromComponentInNewPrefabResource("Prefabs/Items/HardCurrencyBundleItem");
            Container.BindFactory<SoftCurrencyBundleItem, SoftCurrencyItemFactory>().FromComponentInNewPrefabResource("Prefabs/Items/SoftCurrencyBundleItem");
            Container.BindFactory<DailyDealMaterialItem, DailyDealsMaterialItemFactory>().FromComponentInNewPrefabResource("Prefabs/Items/DailyDealMaterialItem");
        }

        /// <summary>
        /// None of these names appears in ProjectInstaller.DeclareSignals, and any signal added
        /// here should keep that true.
        /// </summary>
        private void DeclareSignals()
        {
            Container.DeclareSignal<ButtonClickSignal>();
            Container.DeclareSignal<ChangeNameSignal>();
            Container.DeclareSignal<RewardUpdatedSignal>();
            Container.DeclareSignal<RewardTakenSignal>();
            Container.DeclareSignal<ItemTakenSignal>();
            Container.DeclareSignal<AttachmentTakenSignal>();
            Container.DeclareSignal<QuestStatusUpdatedSignal>();
            Container.DeclareSignal<QuestRewardUpdatedSignal>();
            Container.DeclareSignal<QuestRewardTakenSignal>();
            Container.DeclareSignal<MailUpdatedSignal>();
            Container.DeclareSignal<SpecialOfferBoughtSignal>();
            Container.DeclareSignal<DailyBonusStartSignal>();
            Container.DeclareSignal<DailyBonusTakenSignal>();
            Container.DeclareSignal<NotEnoughMoneySignal>();
            Container.DeclareSignal<OpenCurrencyShopSignal>();
            // FindRoomInstaller also declares FindRoomSignal in the FindRoom scene's container, so
            // each scene has its own declaration.
            Container.DeclareSignal<FindRoomSignal>();
            Container.DeclareSignal<FindRoomFailSignal>();
            Container.DeclareSignal<ReconnectSignal>();
            Container.DeclareSignal<ReconnectFailSignal>();
            Container.DeclareSignal<FacebookFirstConnectSignal>();
            Container.DeclareSignal<FacebookLoginSignal>();
            Container.DeclareSignal<FacebookLogoutSignal>();
            Container.DeclareSignal<SpecialOfferStatusUpdatedSignal>();
            Container.DeclareSignal<DailyDealBoughtSignal>();
            Container.DeclareSignal<TransactionIntializeSignal>();
            Container.DeclareSignal<TransactionCompleteSignal>();
            Container.DeclareSignal<OutfitCraftBeginSignal>();
            Container.DeclareSignal<OutfitCraftFinishSignal>();
            Container.DeclareSignal<OutfitCraftedSignal>();
            Container.DeclareSignal<OutfitDressedSignal>();
            Container.DeclareSignal<MaterialCombinedSignal>();
            Container.DeclareSignal<StatusNotificationsUpdatedSignal>();
            Container.DeclareSignal<PromoUsedSignal>();
            Container.DeclareSignal<PromoUseFailSignal>();
            Container.DeclareSignal<PincodeSuccessSignal>();
            Container.DeclareSignal<PincodeFailedSignal>();
            Container.DeclareSignal<PincodeInitiateSuccessSignal>();
            Container.DeclareSignal<PincodeInitiateFailedSignal>();
        }
    }
}
