/*
 * Routes incoming battle sync messages from a network client to handler objects, one handler per
 * kind of reaction. The constructor builds every handler once and then registers them all with the
 * client. Most handlers get the injected sync notifier, and some also get a shared player
 * converter, a shared scene-object spawn converter or the destroyable id mapper. Several message
 * types reach more than one handler: battle await, battle restore, battle finished, player killed,
 * kit end and reload end. Unsubscribe removes the same registrations through the same handler
 * instances, which the readonly fields keep fixed after construction.
 */
using LiteNetLib;
using Torderia.Messaging.Protocol;
using NORLAVEX.Battle.Destroyable;
using NORLAVEX.Battle.Mapping;
using NORLAVEX.Battle.Messages;
using NORLAVEX.Battle.Network.LiteNet.Converters;
using NORLAVEX.Battle.Network.LiteNet.Sync;
using NORLAVEX.Battle.Network.LiteNet.Sync.Prewarm;
using NORLAVEX.Battle.Network.Handlers.LiteNet.Sync;
using NORLAVEX.Battle.Network.Mappers;

namespace NORLAVEX.Battle.Network.LiteNet.Notify
{
    /// <summary>
    /// Implements ISyncMessageMapper on top of MessageMapper. The Subscribe and Unsubscribe
    /// overrides hold the full table of message-type and handler pairs. Each handler is kept in a
    /// field so that registration and removal use the exact same instance.
    /// </summary>
    public sealed class SyncMessageMapper : MessageMapper, ISyncMessageMapper
    {
        /// <summary>
        /// Client that delivers sync messages. Every subscription and unsubscription in this class
        /// goes through it, and it is the only collaborator kept as a field besides the handlers.
        /// </summary>
        private readonly NetClient _client;

        /// <summary>
        /// Built with no notifier or converter, unlike every other handler created in the
        /// constructor.
        /// </summary>
        private readonly ValidationErrorSyncHandler _validationErrorSyncHandler;
        
        /// <summary>
        /// Battle lifecycle handlers. Several of them share a message type; for example, the
        /// loaded, await and player-creation handlers all receive BattleAwaitSync.
        /// </summary>
        private readonly BattleStartedSyncHandler _battleStartedSyncHandler;
        private readonly BattleFinishedSyncHandler _battleFinishedSyncHandler;
        private readonly BattleFinishCancelKitHandler _battleFinishCancelKitHandler;
        private readonly BattleFinishCancelReloadHandler _battleFinishCancelReloadHandler;
        private readonly BattleRestoreSyncHandler _battleRestoreSyncHandler;
        private readonly BattleAwaitSyncHandler _battleAwaitSyncHandler;
        private readonly BattleLoadedSyncHandler _battleLoadedSyncHandler;
        
        private readonly SpectatePlayerSyncHandler _spectatePlayerSyncHandler;
        private readonly SpectateUpdateSyncHandler _spectateUpdateSyncHandler;

        /// <summary>
        /// Scene and combat handlers. The scene-object restore, spawn, interactive spawn,
        /// scene-object kill and pickup handlers all share one spawn converter instance built in
        /// the constructor.
        /// </summary>
        private readonly InteractiveSpawnHandler _interactiveSpawnHandler;
        private readonly InitSceneRestoreSyncHandler _initSceneRestoreSyncHandler;
        private readonly InitSceneAwaitSyncHandler _initSceneAwaitSyncHandler;
        private readonly CreatePlayerSyncHandler _createPlayerSyncHandler;
        private readonly RestorePlayerSyncHandler _restorePlayerSyncHandler;
        private readonly SelectPositionSyncHandler _selectPositionSyncHandler;
        private readonly UpdatePositionSyncHandler _updatePositionHandler;
        private readonly TargetPositionSyncHandler _targetPositionSyncHandler;
        private readonly WeaponShootSyncHandler _weaponShootSyncHandler;
        private readonly DealDamageSyncHandler _dealDamageSyncHandler;
        private readonly PlayerKillSyncHandler _playerKillSyncHandler;
        private readonly UpdateHealthSyncHandler _updateHealthSyncHandler;
        private readonly SelectWeaponSlotSyncHandler _selectWeaponSlotSyncHandler;
        private readonly ReloadWeaponBeginSyncHandler _reloadWeaponBeginSyncHandler;
        private readonly ReloadWeaponFinishSyncHandler _reloadWeaponFinishSyncHandler;
        private readonly ReloadWeaponCancelSyncHandler _reloadWeaponCancelSyncHandler;
        private readonly SuicideSyncHandler _suicideSyncHandler;
        private readonly RestorePositionSyncHandler _restorePositionSyncHandler;
        private readonly SceneObjectRestoreHandler _sceneObjectRestoreHandler;
        private readonly SceneObjectSpawnHandler _sceneObjectSpawnHandler;
        private readonly SceneObjectPlayerKillSyncHandler _sceneObjectPlayerKillSyncHandler;
        private readonly PickupItemSyncHandler _pickupItemSyncHandler;
        private readonly UseKitBeginSyncHandler _useKitBeginSyncHandler;
        private readonly UseKitCancelSyncHandler _useKitCancelSyncHandler;
        private readonly UseKitEndSyncHandler _useKitEndSyncHandler;
        private readonly AccessoryUseEndSyncHandler _accessoryUseEndSyncHandler;
        private readonly SafezoneActivateSyncHandler _safezoneActivateSyncHandler;
        private readonly SafezoneAnnounceSyncHandler _safezoneAnnounceSyncHandler;
        private readonly SafezoneRestoreSyncHandler _safezoneRestoreSyncHandler;
        private readonly OpenBoxSyncHandler _openBoxSyncHandler;
        private readonly BetPlayerSyncHandler _betPlayerSyncHandler;
        private readonly BetTeamSyncHandler _betTeamSyncHandler;
        private readonly BetPrizeSyncHandler _betPrizeSyncHandler;
        private readonly ShowEmojiSyncHandler _showEmojiSyncHandler;
        private readonly GuideTeamSyncHandler _guideTeamSyncHandler;

        /// <summary>
        /// Builds every handler before subscribing, because Subscribe reads the handler fields and
        /// would otherwise try to make delegates from null instances. The notifier goes to every
        /// handler except the validation one. The destroyableIdMapper goes only to the two
        /// battle-finish cancel handlers and to the shoot, damage, health, kill and accessory-end
        /// handlers.
        /// </summary>
        public SyncMessageMapper(NetClient client, 
                                 IMessageSyncNotifier messageSyncNotifier,
                                 IdMapper<IDestroyableController> destroyableIdMapper)
        {
            _client = client;
            
            // One converter instance serves both the create-player and restore-player handlers, so
            // any state it holds is shared between the await and restore paths.
            PlayerConverter playerConverter = new PlayerConverter();
            // The spawn converter wraps a new scene-object converter and is passed to the
            // scene-object spawn, restore, interactive spawn, kill and pickup handlers below.
            SceneObjectSpawnConverter sceneObjectSpawnConverter = new SceneObjectSpawnConverter(new SceneObjectConverter());
            
            _validationErrorSyncHandler = new ValidationErrorSyncHandler();
            
            _createPlayerSyncHandler = new CreatePlayerSyncHandler(messageSyncNotifier, playerConverter);
            _restorePlayerSyncHandler = new RestorePlayerSyncHandler(messageSyncNotifier, playerConverter);
            _battleAwaitSyncHandler = new BattleAwaitSyncHandler(messageSyncNotifier);
            _battleRestoreSyncHandler = new BattleRestoreSyncHandler(messageSyncNotifier);
            _battleLoadedSyncHandler = new BattleLoadedSyncHandler(messageSyncNotifier);
            
            _initSceneRestoreSyncHandler = new InitSceneRestoreSyncHandler(messageSyncNotifier);
            _initSceneAwaitSyncHandler = new InitSceneAwaitSyncHandler(messageSyncNotifier);
            
            _battleStartedSyncHandler = new BattleStartedSyncHandler(messageSyncNotifier);
            _battleFinishedSyncHandler = new BattleFinishedSyncHandler(messageSyncNotifier);
            // Both battle-finish cancel handlers get the id mapper alongside the notifier, unlike
            // the plain finished handler, which gets only the notifier.
            _battleFinishCancelKitHandler = new BattleFinishCancelKitHandler(messageSyncNotifier, destroyableIdMapper);
            _battleFinishCancelReloadHandler = new BattleFinishCancelReloadHandler(messageSyncNotifier, destroyableIdMapper);

            _spectatePlayerSyncHandler = new SpectatePlayerSyncHandler(messageSyncNotifier);
            _spectateUpdateSyncHandler = new SpectateUpdateSyncHandler(messageSyncNotifier);

            // Position and target handlers take only the notifier, while the shoot, damage, health
            // and kill handlers that follow also take the id mapper.
            _updatePositionHandler = new UpdatePositionSyncHandler(messageSyncNotifier);
            _targetPositionSyncHandler = new TargetPositionSyncHandler(messageSyncNotifier);
            _weaponShootSyncHandler = new WeaponShootSyncHandler(messageSyncNotifier, destroyableIdMapper);
            _dealDamageSyncHandler = new DealDamageSyncHandler(messageSyncNotifier, destroyableIdMapper);
            _updateHealthSyncHandler = new UpdateHealthSyncHandler(messageSyncNotifier, destroyableIdMapper);
            _playerKillSyncHandler = new PlayerKillSyncHandler(messageSyncNotifier, destroyableIdMapper);
            _selectPositionSyncHandler = new SelectPositionSyncHandler(messageSyncNotifier);
            // The three kit handlers take only the notifier, whereas the accessory-end handler
            // also receives the id mapper.
            _useKitBeginSyncHandler = new UseKitBeginSyncHandler(messageSyncNotifier);
            _useKitCancelSyncHandler = new UseKitCancelSyncHandler(messageSyncNotifier);
            _useKitEndSyncHandler = new UseKitEndSyncHandler(messageSyncNotifier);
            _accessoryUseEndSyncHandler = new AccessoryUseEndSyncHandler(messageSyncNotifier, destroyableIdMapper);
            _restorePositionSyncHandler = new RestorePositionSyncHandler(messageSyncNotifier);
            
            _sceneObjectRestoreHandler = new SceneObjectRestoreHandler(messageSyncNotifier, sceneObjectSpawnConverter);
            _sceneObjectSpawnHandler = new SceneObjectSpawnHandler(messageSyncNotifier, sceneObjectSpawnConverter);
            _interactiveSpawnHandler = new InteractiveSpawnHandler(messageSyncNotifier, sceneObjectSpawnConverter);
            _sceneObjectPlayerKillSyncHandler = new SceneObjectPlayerKillSyncHandler(messageSyncNotifier, sceneObjectSpawnConverter);
            _pickupItemSyncHandler = new PickupItemSyncHandler(messageSyncNotifier, sceneObjectSpawnConverter);
            
            // Every handler from here to the end of the constructor takes only the notifier.
            _selectWeaponSlotSyncHandler = new SelectWeaponSlotSyncHandler(messageSyncNotifier);
            _reloadWeaponBeginSyncHandler = new ReloadWeaponBeginSyncHandler(messageSyncNotifier);
            _reloadWeaponFinishSyncHandler = new ReloadWeaponFinishSyncHandler(messageSyncNotifier);
            _reloadWeaponCancelSyncHandler = new ReloadWeaponCancelSyncHandler(messageSyncNotifier);
            _suicideSyncHandler = new SuicideSyncHandler(messageSyncNotifier);
            _safezoneActivateSyncHandler = new SafezoneActivateSyncHandler(messageSyncNotifier);
            _safezoneAnnounceSyncHandler = new SafezoneAnnounceSyncHandler(messageSyncNotifier);
            _safezoneRestoreSyncHandler = new SafezoneRestoreSyncHandler(messageSyncNotifier);
            _openBoxSyncHandler = new OpenBoxSyncHandler(messageSyncNotifier);
            _betPlayerSyncHandler = new BetPlayerSyncHandler(messageSyncNotifier);
            _betTeamSyncHandler = new BetTeamSyncHandler(messageSyncNotifier);
            _betPrizeSyncHandler = new BetPrizeSyncHandler(messageSyncNotifier);
            _showEmojiSyncHandler = new ShowEmojiSyncHandler(messageSyncNotifier);
            _guideTeamSyncHandler = new GuideTeamSyncHandler(messageSyncNotifier);
            
            // This is the last step of construction. Registration happens only after every field
            // above is assigned, so the mapper is receiving messages as soon as the constructor
            // returns.
            Subscribe();
        }

        /// <summary>
        /// Registers each handler's Handle method for the message type it consumes. For a type with
        /// several handlers, these lines fix the registration order. For BattleAwaitSync the order
        /// is loaded, create player, init scene await, scene object spawn, interactive spawn, then
        /// battle await. Whether that order matters depends on how the client dispatches, so keep
        /// it when editing.
        /// </summary>
        protected override void
            Subscribe()
        {
            _client.Subscribe<ValidationErrorSync>(_validationErrorSyncHandler.Handle);
   // The loaded handler listens for BattleAwaitSync, not for a message type of its own.
   _client.Subscribe<BattleAwaitSync>(_battleLoadedSyncHandler.Handle);
   // The restore-player handler is registered for BattleRestoreSync ahead of the battle restore
   // handler. After it come the init scene, scene object, interactive spawn and safezone restore
   // handlers.
   _client.Subscribe<BattleRestoreSync>(_restorePlayerSyncHandler.Handle);
            _client.Subscribe<BattleAwaitSync>(_createPlayerSyncHandler.Handle);

            _client.Subscribe<BattleStartedSync>(_battleStartedSyncHandler.Handle);
            _client.Subscribe<BattleRestoreSync>(_battleRestoreSyncHandler.Handle);
            _client.Subscribe<BattleAwaitSync>(_initSceneAwaitSyncHandler.Handle);
            _client.Subscribe<BattleRestoreSync>(_initSceneRestoreSyncHandler.Handle);
            _client.Subscribe<BattleAwaitSync>(_sceneObjectSpawnHandler.Handle);
            _client.Subscribe<BattleRestoreSync>(_sceneObjectRestoreHandler.Handle);
            // A player kill reaches two handlers: this scene-object handler is registered first,
            // and the plain kill handler further down.
            _client.Subscribe<PlayerKilledSync>(_sceneObjectPlayerKillSyncHandler.Handle);
            // The same interactive spawn instance is registered for both the await and the restore
            // message types, so Unsubscribe must remove it twice.
            _client.Subscribe<BattleAwaitSync>(_interactiveSpawnHandler.Handle);
            _client.Subscribe<BattleRestoreSync>(_interactiveSpawnHandler.Handle);
            _client.Subscribe<PickupItemSync>(_pickupItemSyncHandler.Handle);
            _client.Subscribe<BattleAwaitSync>(_battleAwaitSyncHandler.Handle);
            // Three handlers take BattleFinishedSync, with the two cancel handlers registered
            // before the finished handler.
            _client.Subscribe<BattleFinishedSync>(_battleFinishCancelKitHandler.Handle);
            _client.Subscribe<BattleFinishedSync>(_battleFinishCancelReloadHandler.Handle);
            _client.Subscribe<BattleFinishedSync>(_battleFinishedSyncHandler.Handle);
            
            // Each spectate message type maps to exactly one handler.
            _client.Subscribe<SpectatePlayerSync>(_spectatePlayerSyncHandler.Handle);
            _client.Subscribe<SpectateUpdateSync>(_spectateUpdateSyncHandler.Handle);
            
            _client.Subscribe<TargetPositionSync>(_targetPositionSyncHandler.Handle);
            _client.Subscribe<UpdatePositionSync>(_updatePositionHandler.Handle);
            _client.Subscribe<WeaponShootSync>(_weaponShootSyncHandler.Handle);
            _client.Subscribe<DealDamageSync>(_dealDamageSyncHandler.Handle);
            _client.Subscribe<UpdateHealthSync>(_updateHealthSyncHandler.Handle);
            _client.Subscribe<PlayerKilledSync>(_playerKillSyncHandler.Handle);
            _client.Subscribe<SelectPositionSync>(_selectPositionSyncHandler.Handle);
            
            _client.Subscribe<UseKitBeginSync>(_useKitBeginSyncHandler.Handle);
            // UseKitEndSync goes to both the cancel and the end kit handlers; no separate kit
            // cancel message type is registered here.
            _client.Subscribe<UseKitEndSync>(_useKitCancelSyncHandler.Handle);
            _client.Subscribe<UseKitEndSync>(_useKitEndSyncHandler.Handle);
            
            _client.Subscribe<UseAccessoryEndSync>(_accessoryUseEndSyncHandler.Handle);
            _client.Subscribe<SelectWeaponSync>(_selectWeaponSlotSyncHandler.Handle);
            _client.Subscribe<ReloadWeaponBeginSync>(_reloadWeaponBeginSyncHandler.Handle);
            // ReloadWeaponEndSync likewise feeds both the finish and the cancel reload handlers;
            // no separate cancel type is registered.
            _client.Subscribe<ReloadWeaponEndSync>(_reloadWeaponFinishSyncHandler.Handle);
            _client.Subscribe<ReloadWeaponEndSync>(_reloadWeaponCancelSyncHandler.Handle);

            _client.Subscribe<SuicideSync>(_suicideSyncHandler.Handle);
            _client.Subscribe<RestorePositionSync>(_restorePositionSyncHandler.Handle);
            
            _client.Subscribe<SafezoneActivateSync>(_safezoneActivateSyncHandler.Handle);
            _client.Subscribe<SafezoneAnnounceSync>(_safezoneAnnounceSyncHandler.Handle);
            // Safezone restore is driven by BattleRestoreSync rather than by a safezone-specific
            // message.
            _client.Subscribe<BattleRestoreSync>(_safezoneRestoreSyncHandler.Handle);

            // Box opening, the three betting messages and the emoji and team guide messages each
            // map to a single handler.
            _client.Subscribe<OpenBoxSync>(_openBoxSyncHandler.Handle);
            _client.Subscribe<BetPlayerSync>(_betPlayerSyncHandler.Handle);
            _client.Subscribe<BetTeamSync>(_betTeamSyncHandler.Handle);
            _client.Subscribe<BetPrizeSync>(_betPrizeSyncHandler.Handle);
            
            _client.Subscribe<ShowEmojiSync>(_showEmojiSyncHandler.Handle);
            _client.Subscribe<GuideTeamSync>(_guideTeamSyncHandler.Handle);
        }

        /// <summary>
        /// Mirrors Subscribe pair for pair, though the lines are grouped differently. Each call
        /// passes the same handler instance and method as its registration, so the removed delegate
        /// has the same target and method as the added one. A pair added to Subscribe without a
        /// matching line here would stay registered.
        /// </summary>
        protected override void Unsubscribe()
        {
            _client.Unsubscribe<ValidationErrorSync>(_validationErrorSyncHandler.Handle);

            // Lifecycle removals come first here, but the scene-object and safezone removals are
            // spread further down. What must match Subscribe is each type and handler pair, not
            // the line order.
            _client.Unsubscribe<BattleAwaitSync>(_battleLoadedSyncHandler.Handle);
            _client.Unsubscribe<BattleRestoreSync>(_battleRestoreSyncHandler.Handle);
            _client.Unsubscribe<BattleRestoreSync>(_restorePlayerSyncHandler.Handle);
            
            _client.Unsubscribe<BattleAwaitSync>(_initSceneAwaitSyncHandler.Handle);
            _client.Unsubscribe<BattleRestoreSync>(_initSceneRestoreSyncHandler.Handle);

            _client.Unsubscribe<BattleAwaitSync>(_battleAwaitSyncHandler.Handle);
            _client.Unsubscribe<BattleAwaitSync>(_createPlayerSyncHandler.Handle);
            _client.Unsubscribe<BattleStartedSync>(_battleStartedSyncHandler.Handle);
            _client.Unsubscribe<BattleFinishedSync>(_battleFinishCancelKitHandler.Handle);
            _client.Unsubscribe<BattleFinishedSync>(_battleFinishCancelReloadHandler.Handle);
            _client.Unsubscribe<BattleFinishedSync>(_battleFinishedSyncHandler.Handle);
            
            _client.Unsubscribe<SpectatePlayerSync>(_spectatePlayerSyncHandler.Handle);
            _client.Unsubscribe<SpectateUpdateSync>(_spectateUpdateSyncHandler.Handle);
            
            _client.Unsubscribe<TargetPositionSync>(_targetPositionSyncHandler.Handle);
            _client.Unsubscribe<UpdatePositionSync>(_updatePositionHandler.Handle);
            _client.Unsubscribe<WeaponShootSync>(_weaponShootSyncHandler.Handle);
            _client.Unsubscribe<DealDamageSync>(_dealDamageSyncHandler.Handle);
            _client.Unsubscribe<UpdateHealthSync>(_updateHealthSyncHandler.Handle);
            _client.Unsubscribe<PlayerKilledSync>(_playerKillSyncHandler.Handle);
            _client.Unsubscribe<SelectPositionSync>(_selectPositionSyncHandler.Handle);
            _client.Unsubscribe<RestorePositionSync>(_restorePositionSyncHandler.Handle);
            // Scene-object removals sit among the combat ones here, though they were registered
            // near the top of Subscribe.
            _client.Unsubscribe<BattleAwaitSync>(_sceneObjectSpawnHandler.Handle);
            _client.Unsubscribe<BattleRestoreSync>(_sceneObjectRestoreHandler.Handle);
            _client.Unsubscribe<PlayerKilledSync>(_sceneObjectPlayerKillSyncHandler.Handle);
            // Two removals for the interactive spawn handler, one per message type it was added
            // for.
            _client.Unsubscribe<BattleAwaitSync>(_interactiveSpawnHandler.Handle);
            _client.Unsubscribe<BattleRestoreSync>(_interactiveSpawnHandler.Handle);
            _client.Unsubscribe<PickupItemSync>(_pickupItemSyncHandler.Handle);
            
            _client.Unsubscribe<UseKitBeginSync>(_useKitBeginSyncHandler.Handle);
            // Both kit handlers are removed under UseKitEndSync, the type they were registered
            // for.
            _client.Unsubscribe<UseKitEndSync>(_useKitCancelSyncHandler.Handle);
            _client.Unsubscribe<UseKitEndSync>(_useKitEndSyncHandler.Handle);
            _client.Unsubscribe<UseAccessoryEndSync>(_accessoryUseEndSyncHandler.Handle);
            _client.Unsubscribe<SelectWeaponSync>(_selectWeaponSlotSyncHandler.Handle);
            _client.Unsubscribe<ReloadWeaponBeginSync>(_reloadWeaponBeginSyncHandler.Handle);
            // Both reload handlers are removed under ReloadWeaponEndSync, matching their shared
            // registration.
            _client.Unsubscribe<ReloadWeaponEndSync>(_reloadWeaponFinishSyncHandler.Handle);
            _client.Unsubscribe<ReloadWeaponEndSync>(_reloadWeaponCancelSyncHandler.Handle);
            _client.Unsubscribe<SuicideSync>(_suicideSyncHandler.Handle);
            _client.Unsubscribe<SafezoneActivateSync>(_safezoneActivateSyncHandler.Handle);
            _client.Unsubscribe<SafezoneAnnounceSync>(_safezoneAnnounceSyncHandler.Handle);
            // Removed under BattleRestoreSync, the type it was registered for, not under a
            // safezone message type.
            _client.Unsubscribe<BattleRestoreSync>(_safezoneRestoreSyncHandler.Handle);
            _client.Unsubscribe<OpenBoxSync>(_openBoxSyncHandler.Handle);
            _client.Unsubscribe<BetPlayerSync>(_betPlayerSyncHandler.Handle);
            _client.Unsubscribe<BetTeamSync>(_betTeamSyncHandler.Handle);
            _client.Unsubscribe<BetPrizeSync>(_betPrizeSyncHandler.Handle);
            _client.Unsubscribe<ShowEmojiSync>(_showEmojiSyncHandler.Handle);
            _client.Unsubscribe<GuideTeamSync>(_guideTeamSyncHandler.Handle);
        }
    }
}
