/*
 * Binds a battle's services into one Zenject container: signals first, then the core services, id
 * mappers, battle core, game-mode set, factories, managers and pooled minimap markers. Most
 * bindings are AsSingle, so each class gets one shared instance. The id mappers and
 * BattleInitializer are NonLazy, so they are created when the container starts even if nothing
 * injects them. BindGameMode resolves the room model while bindings are still being installed, so
 * IRoomModel must already be bound, here or in a parent container.
 */
using NORLAVEX.Battle.Accessories.Factories;
using NORLAVEX.Battle.Attributes;
using NORLAVEX.Battle.Betting;
using NORLAVEX.Battle.Destroyable.Impl;
using NORLAVEX.Battle.Effects;
using NORLAVEX.Battle.Mapping;
using NORLAVEX.Battle.Minimap;
using NORLAVEX.Battle.Minimap.Marker;
using NORLAVEX.Battle.Minimap.Pointer;
using NORLAVEX.Battle.Safezone;
using NORLAVEX.Battle.Messages;
using NORLAVEX.Battle.SceneObjects;
using NORLAVEX.Battle.Signals;
using NORLAVEX.Battle.Spectator;
using NORLAVEX.Battle.Squad;
using NORLAVEX.Battle.Squad.Mapping;
using NORLAVEX.Battle.Squad.Minimap;
using NORLAVEX.Battle.Squad.UI.Minimap;
using NORLAVEX.Battle.Squad.Spectator;
using NORLAVEX.Battle.Squad.UI;
using NORLAVEX.Battle.Statistics;
using NORLAVEX.Battle.UI;
using NORLAVEX.CharacterFootsteps;
using NORLAVEX.Console;
using NORLAVEX.Battle.Unit;
using NORLAVEX.Battle.Unit.Kits;
using NORLAVEX.Core;
using NORLAVEX.Factory;
using NORLAVEX.Lobby.Room;
using NORLAVEX.Lobby.Signals;
using NORLAVEX.Network.ErrorManager;
using NORLAVEX.Network.Interpolation;
using NORLAVEX.Pool;
using NORLAVEX.UI.Game.ToastNotification;
using Zenject;
using GameMode = Design.Model.Enums.GameMode;

namespace NORLAVEX.Battle.Installers
{
    /// <summary>
    /// A battle, whichever client feeds it: the domain messages (MessageManager), the frame ticks,
    /// the id mappers, the battle's initializer and manager with the factories that build its
    /// units, weapons and targets, the services that follow its players and scene objects, the
    /// finish popup's spectator manager, the HUD with its toasts and minimap and the signals they
    /// fire, the health the server reports. The scene's installer adds the client (IClient) that
    /// connects the battle to its server.
    /// </summary>
    public class BattleInstaller : Installer<BattleInstaller>
    {
        public override void InstallBindings()
        {
            // Declares the battle's signal types in this container so its services can fire them
            // and subscribe to them.
            DeclareSignals();

            // BindInterfacesAndSelfTo lets the manager be injected both through its interfaces and
            // as MessageManager itself, and AsSingle makes them share one instance.
            Container.BindInterfacesAndSelfTo<MessageManager>().AsSingle();
            // BindInterfacesTo exposes only the interfaces, so UpdateSubscriber cannot be injected
            // by its class name.
            Container.BindInterfacesTo<UpdateSubscriber>().AsSingle();
            // FromComponentInHierarchy takes an existing FootstepManager component from the scene
            // instead of creating one, so the scene has to provide it.
            Container.BindInterfacesTo<FootstepManager>().FromComponentInHierarchy().AsSingle();

            // NonLazy means the three mappers are created when the container starts, even if
            // nothing injects them first.
            Container.BindInterfacesAndSelfTo<UnitIdMapper>().AsSingle().NonLazy();
            Container.BindInterfacesAndSelfTo<DestroyableIdMapper>().AsSingle().NonLazy();
            Container.BindInterfacesAndSelfTo<UnitTransformMapper>().AsSingle().NonLazy();

            // BattleInitializer is NonLazy as well, so it is created at container start even if
            // nothing injects it.
            Container.BindInterfacesAndSelfTo<BattleInitializer>().AsSingle().NonLazy();
            Container.BindInterfacesAndSelfTo<BattleManager>().AsSingle();
            Container.BindInterfacesAndSelfTo<NetworkLocalPlayerListener>().AsSingle();
            Container.BindInterfacesAndSelfTo<AttributesUpdater>().AsSingle();
            Container.BindInterfacesAndSelfTo<GameStatisticsService>().AsSingle();
            // Which spectator, betting, HUD and minimap classes get bound here depends on the
            // room's game mode.
            BindGameMode();
            Container.BindInterfacesAndSelfTo<SceneObjectManager>().AsSingle();
            Container.BindInterfacesTo<InteractiveObjectBuilder>().AsSingle();
            Container.BindInterfacesTo<BadInternetHandler>().AsSingle();

            Container.BindInterfacesTo<BattleFactory>().AsSingle();
            // Plain Bind with no interfaces means MapsFactory, UnitBuilder and
            // InterpolationFactory can be injected only by their class type.
            Container.Bind<MapsFactory>().AsSingle();
            Container.Bind<UnitBuilder>().AsSingle();
            Container.BindInterfacesTo<UnitFactory>().AsSingle();
            Container.BindInterfacesTo<InventoryFactory>().AsSingle();
            Container.BindInterfacesTo<InventoryUiFactory>().AsSingle();
            Container.BindInterfacesTo<WeaponFactory>().AsSingle();
            Container.BindInterfacesTo<WeaponModelFactory>().AsSingle();
            Container.BindInterfacesTo<TargetFactory>().AsSingle();
            Container.BindInterfacesTo<ControlFactory>().AsSingle();
            Container.BindInterfacesTo<ControlHandlersFactory>().AsSingle();
            Container.Bind<InterpolationFactory>().AsSingle();
            Container.BindInterfacesTo<EmojiFactory>().AsSingle();
            Container.BindInterfacesTo<UiFactory>().AsSingle();
            Container.BindInterfacesTo<IconFactory>().AsSingle();
            Container.BindInterfacesTo<KitApplyBehaviourFactory>().AsSingle();
            Container.BindInterfacesTo<AccessoryFactory>().AsSingle();
            Container.BindInterfacesTo<ExplosiveObjectFactory>().AsSingle();
            Container.BindInterfacesTo<EffectsFactory>().AsSingle();
            Container.BindInterfacesTo<EffectManager>().AsSingle();
            Container.BindInterfacesTo<TimerFactory>().AsSingle();
            Container.BindInterfacesTo<DestroyableManager>().AsSingle();
            Container.BindInterfacesTo<PickupManager>().AsSingle();
            Container.BindInterfacesAndSelfTo<SafezoneManager>().AsSingle();
            // Bound to IRewardFactory alone, so any other interfaces RewardFactory has are not
            // exposed.
            Container.Bind<IRewardFactory>().To<RewardFactory>().AsSingle();
            Container.Bind<BetPrizeFactory>().AsSingle();
            Container.BindInterfacesTo<BattleConsoleInitializer>().AsSingle();
            Container.BindInterfacesTo<HealthInterpolation>().AsSingle();
            Container.BindInterfacesTo<ToastNotificationManager>().AsSingle();
            Container.BindInterfacesTo<ToastNotificationListener>().AsSingle();
            // Each pool fills with new instances of the prefab loaded from Resources at the given
            // path, so that path must lead to a prefab carrying the pooled component.
            Container.BindMemoryPool<MinimapMarker, MinimapMarkerPool>().FromComponentInNewPrefabResource("Prefabs/Battle/MinimapMarker");
            Container.BindMemoryPool<ShootMarker, ShootMarkersPool>().FromComponentInNewPrefabResource("Prefabs/Battle/ShootMarker");
            Container.BindMemoryPool<MinimapShootPointer, MinimapShootPointersPool>().FromComponentInNewPrefabResource("Prefabs/Battle/MinimapShootPointer");
        }

        /// <summary>
        /// A squad battle goes by teams: its spectating, betting, HUD and minimap follow the player's
        /// team.
        /// </summary>
        private void BindGameMode()
        {
            // The room model is resolved during installation, so the game mode must be known
            // before these bindings are made; any mode other than Squad gets the solo set below.
            if (Container.Resolve<IRoomModel>().GameMode == GameMode.Squad)
            {
                // The team member mapper is NonLazy like the other id mappers, so it is created
                // with the container.
                Container.BindInterfacesAndSelfTo<TeamMemberIdMapper>().AsSingle().NonLazy();
                Container.BindInterfacesTo<TeamManager>().AsSingle();
                Container.BindInterfacesAndSelfTo<SquadBattleSpectatorManager>().AsSingle();
                Container.BindInterfacesAndSelfTo<SquadBettingManager>().AsSingle();
                Container.BindInterfacesTo<SquadUiManager>().AsSingle();
                Container.BindInterfacesTo<SquadMinimapController>().AsSingle();
                Container.BindMemoryPool<MinimapSquadMemberPointer, MinimapSquadMemberPointersPool>()
                    .FromComponentInNewPrefabResource("Prefabs/Battle/MinimapSquadMemberPointer");
                Container.BindMemoryPool<GuideTeamMinimapPointer, GuideTeamMinimapPointersPool>()
                    .FromComponentInNewPrefabResource("Prefabs/Battle/GuideTeamMinimapPointer");
                Container.BindMemoryPool<GuideTeamFlagMinimapPointer, GuideTeamFlagMinimapPointersPool>()
                    .FromComponentInNewPrefabResource("Prefabs/Battle/GuideTeamFlagMinimapPointer");
                // The return keeps the solo classes below from also being bound. Both branches
                // provide spectator, betting, HUD and minimap services, and the squad branch also
                // adds the team mapper, the team manager and three pointer pools.
                return;
            }

            Container.BindInterfacesAndSelfTo<BattleSpectatorManager>().AsSingle();
            Container.BindInterfacesTo<SoloBettingManager>().AsSingle();
            Container.BindInterfacesTo<BattleUiManager>().AsSingle();
            Container.BindInterfacesTo<MinimapController>().AsSingle();
        }

        private void DeclareSignals()
        {
            Container.DeclareSignal<InitializeBattleSignal>();
            Container.DeclareSignal<CreateUnitSignal>();
            Container.DeclareSignal<UnitCreatedSignal>();
            Container.DeclareSignal<SpawnSceneObjectSignal>();
            Container.DeclareSignal<PickupSceneObjectSignal>();
            Container.DeclareSignal<SpectateDisconnectSignal>();
            Container.DeclareSignal<BadInternetOpenSignal>();
            Container.DeclareSignal<BadInternetCloseSignal>();
        }
    }
}
