/*
 * Binds each battle notify message type to a handler object of its own, so that messages of that
 * type published through an IMessageSubscriber reach the matching Handle method. The constructor
 * builds one handler per type and gives each one the NetClient. The weapon-shoot and deal-damage
 * handlers also get the destroyable id mapper. Subscribe and Unsubscribe override the
 * MessageMapper base and register and then remove the same handler instances, so both lists must
 * stay in step with the handler fields.
 */
using NORLAVEX.Battle.Destroyable;
using NORLAVEX.Battle.Mapping;
using NORLAVEX.Battle.Messages;
using NORLAVEX.Battle.Messages.Domain.Notify;
using NORLAVEX.Battle.Network.Handlers.LiteNet.Notify;
using NORLAVEX.Battle.Network.Mappers;

namespace NORLAVEX.Battle.Network.LiteNet.Notify {
    /// <summary>
    /// Keeps one handler per notify type for its whole lifetime. Handlers are created once in the
    /// constructor and never replaced, so the delegates given to Unsubscribe equal the ones given
    /// to Subscribe.
    /// </summary>
    public class NotifyMessageMapper : MessageMapper, INotifyMessageMapper {
        /// <summary>
        /// Registry shared by Subscribe and Unsubscribe; both must call it with the same handler
        /// delegates for a removal to match its registration.
        /// </summary>
        private readonly IMessageSubscriber _messageSubscriber;
        private readonly IdMapper<IDestroyableController> _destroyableIdMapper;

        /// <summary>
        /// Handlers for position, shooting and damage notifies; the shooting and damage ones are
        /// built with the id mapper as well as the client.
        /// </summary>
        private readonly SelectPositionNotifyHandler _selectPositionNotifyHandler;
        private readonly TargetPositionNotifyHandler _targetPositionNotifyHandler;
        private readonly UpdatePositionNotifyHandler _updatePositionNotifyHandler;
        private readonly WeaponShootNotifyHandler _weaponShootNotifyHandler;
        private readonly DealDamageNotifyHandler _dealDamageNotify;

        /// <summary>
        /// Handlers for weapon slot, reload, kit, accessory, pickup, spectate, box, betting, emoji
        /// and team guide notifies, each built with the client alone.
        /// </summary>
        private readonly SelectWeaponSlotNotifyHandler _selectWeaponSlotNotifyHandler;
        private readonly ReloadWeaponBeginNotifyHandler _reloadWeaponBeginNotifyHandler;
        private readonly ReloadWeaponCancelNotifyHandler _reloadWeaponCancelNotifyHandler;
        private readonly ReloadWeaponFinishNotifyHandler _reloadWeaponFinishNotifyHandler;
        private readonly UseKitBeginNotifyHandler _useKitBeginNotifyHandler;
        private readonly UseKitCancelNotifyHandler _useKitCancelNotifyHandler;
        private readonly UseKitEndNotifyHandler _useKitEndNotifyHandler;
        private readonly AccessoryUseEndNotifyHandler _accessoryUseEndNotifyHandler;
        private readonly SuicideNotifyHandler _suicideNotifyHandler;
        private readonly PickupItemNotifyHandler _pickupItemNotifyHandler;
        private readonly SpectatePlayerNotifyHandler _spectatePlayerNotifyHandler;
        private readonly OpenBoxNotifyHandler _openBoxNotifyHandler;
        private readonly BetPlayerNotifyHandler _betPlayerNotifyHandler;
        private readonly BetTeamNotifyHandler _betTeamNotifyHandler;
        private readonly ShowEmojiNotifyHandler _showEmojiNotifyHandler;
        private readonly GuideTeamNotifyHandler _guideTeamNotifyHandler;

        public NotifyMessageMapper(
            NetClient client,
            IMessageSubscriber messageSubscriber,
            IdMapper<IDestroyableController> destroyableIdMapper) {
            _messageSubscriber = messageSubscriber;
            // Each handler is created exactly once here. Creating a fresh instance inside
            // Subscribe or Unsubscribe would give Unsubscribe a delegate bound to a different
            // target, which would not equal the registered one.
            _selectPositionNotifyHandler = new SelectPositionNotifyHandler(client);
            _targetPositionNotifyHandler = new TargetPositionNotifyHandler(client);
            _updatePositionNotifyHandler = new UpdatePositionNotifyHandler(client);
            // These two handlers take the constructor's id mapper parameter in addition to the
            // client, unlike the others, which take only the client.
            _weaponShootNotifyHandler = new WeaponShootNotifyHandler(client, destroyableIdMapper);
            _dealDamageNotify = new DealDamageNotifyHandler(client,destroyableIdMapper);
            _selectWeaponSlotNotifyHandler = new SelectWeaponSlotNotifyHandler(client);
            _reloadWeaponBeginNotifyHandler = new ReloadWeaponBeginNotifyHandler(client);
            _reloadWeaponCancelNotifyHandler = new ReloadWeaponCancelNotifyHandler(client);
            _reloadWeaponFinishNotifyHandler = new ReloadWeaponFinishNotifyHandler(client);
            _useKitBeginNotifyHandler = new UseKitBeginNotifyHandler(client);
            _useKitCancelNotifyHandler = new UseKitCancelNotifyHandler(client);
            _useKitEndNotifyHandler = new UseKitEndNotifyHandler(client);
            _suicideNotifyHandler = new SuicideNotifyHandler(client);
            _pickupItemNotifyHandler = new PickupItemNotifyHandler(client);
            _spectatePlayerNotifyHandler = new SpectatePlayerNotifyHandler(client);
            _openBoxNotifyHandler = new OpenBoxNotifyHandler(client);
            _betPlayerNotifyHandler = new BetPlayerNotifyHandler(client);
            _betTeamNotifyHandler = new BetTeamNotifyHandler(client);
            _accessoryUseEndNotifyHandler = new AccessoryUseEndNotifyHandler(client);
            _showEmojiNotifyHandler = new ShowEmojiNotifyHandler(client);
            _guideTeamNotifyHandler = new GuideTeamNotifyHandler(client);
            // Init is called last, once the subscriber and all twenty-one handler fields are set;
            // calling it earlier would let any override it reaches, such as Subscribe, read null
            // fields.
            Init();
        }

        /// <summary>
        /// Registers twenty-one message types, one per handler field; a handler field not listed
        /// here never receives messages. Passing the method group Handle builds a delegate bound to
        /// the stored handler instance, which is what lets Unsubscribe remove it later.
        /// </summary>
        protected override void Subscribe() {
            _messageSubscriber.Subscribe<SelectPositionNotify>(_selectPositionNotifyHandler.Handle);
            _messageSubscriber.Subscribe<TargetPositionNotify>(_targetPositionNotifyHandler.Handle);
            _messageSubscriber.Subscribe<UpdatePositionNotify>(_updatePositionNotifyHandler.Handle);
            _messageSubscriber.Subscribe<WeaponShootNotify>(_weaponShootNotifyHandler.Handle);
            _messageSubscriber.Subscribe<DealDamageNotify>(_dealDamageNotify.Handle);
            _messageSubscriber.Subscribe<SelectWeaponSlotNotify>(_selectWeaponSlotNotifyHandler.Handle);
            _messageSubscriber.Subscribe<ReloadWeaponBeginNotify>(_reloadWeaponBeginNotifyHandler.Handle);
            _messageSubscriber.Subscribe<ReloadWeaponCancelNotify>(_reloadWeaponCancelNotifyHandler.Handle);
            _messageSubscriber.Subscribe<ReloadWeaponFinishNotify>(_reloadWeaponFinishNotifyHandler.Handle);
            _messageSubscriber.Subscribe<UseKitBeginNotify>(_useKitBeginNotifyHandler.Handle);
            _messageSubscriber.Subscribe<UseKitCancelNotify>(_useKitCancelNotifyHandler.Handle);
            _messageSubscriber.Subscribe<UseKitEndNotify>(_useKitEndNotifyHandler.Handle);
            _messageSubscriber.Subscribe<SuicideNotify>(_suicideNotifyHandler.Handle);
            _messageSubscriber.Subscribe<PickupItemNotify>(_pickupItemNotifyHandler.Handle);
            _messageSubscriber.Subscribe<SpectatePlayerNotify>(_spectatePlayerNotifyHandler.Handle);
            _messageSubscriber.Subscribe<OpenBoxNotify>(_openBoxNotifyHandler.Handle);
            _messageSubscriber.Subscribe<BetPlayerNotify>(_betPlayerNotifyHandler.Handle);
            _messageSubscriber.Subscribe<BetTeamNotify>(_betTeamNotifyHandler.Handle);
            _messageSubscriber.Subscribe<AccessoryUseEndNotify>(_accessoryUseEndNotifyHandler.Handle);
            _messageSubscriber.Subscribe<ShowEmojiNotify>(_showEmojiNotifyHandler.Handle);
            _messageSubscriber.Subscribe<GuideTeamNotify>(_guideTeamNotifyHandler.Handle);
        }

        /// <summary>
        /// Mirrors Subscribe entry for entry, with the same message types and the same handler
        /// instances; because C# delegates for the same method on the same target compare equal,
        /// each call here matches the one made in Subscribe. Adding a notify type means adding a
        /// field, a constructor line, a Subscribe line and a line here; if this line is left out,
        /// the handler stays registered after Unsubscribe.
        /// </summary>
        protected override void Unsubscribe() {
            _messageSubscriber.Unsubscribe<SelectPositionNotify>(_selectPositionNotifyHandler.Handle);
            _messageSubscriber.Unsubscribe<TargetPositionNotify>(_targetPositionNotifyHandler.Handle);
            _messageSubscriber.Unsubscribe<UpdatePositionNotify>(_updatePositionNotifyHandler.Handle);
            _messageSubscriber.Unsubscribe<WeaponShootNotify>(_weaponShootNotifyHandler.Handle);
            _messageSubscriber.Unsubscribe<DealDamageNotify>(_dealDamageNotify.Handle);
            _messageSubscriber.Unsubscribe<SelectWeaponSlotNotify>(_selectWeaponSlotNotifyHandler.Handle);
            _messageSubscriber.Unsubscribe<ReloadWeaponBeginNotify>(_reloadWeaponBeginNotifyHandler.Handle);
            _messageSubscriber.Unsubscribe<ReloadWeaponCancelNotify>(_reloadWeaponCancelNotifyHandler.Handle);
            _messageSubscriber.Unsubscribe<ReloadWeaponFinishNotify>(_reloadWeaponFinishNotifyHandler.Handle);
            _messageSubscriber.Unsubscribe<UseKitBeginNotify>(_useKitBeginNotifyHandler.Handle);
            _messageSubscriber.Unsubscribe<UseKitCancelNotify>(_useKitCancelNotifyHandler.Handle);
            _messageSubscriber.Unsubscribe<UseKitEndNotify>(_useKitEndNotifyHandler.Handle);
            _messageSubscriber.Unsubscribe<SuicideNotify>(_suicideNotifyHandler.Handle);
            _messageSubscriber.Unsubscribe<PickupItemNotify>(_pickupItemNotifyHandler.Handle);
            _messageSubscriber.Unsubscribe<SpectatePlayerNotify>(_spectatePlayerNotifyHandler.Handle);
            _messageSubscriber.Unsubscribe<OpenBoxNotify>(_openBoxNotifyHandler.Handle);
            _messageSubscriber.Unsubscribe<BetPlayerNotify>(_betPlayerNotifyHandler.Handle);
            _messageSubscriber.Unsubscribe<BetTeamNotify>(_betTeamNotifyHandler.Handle);
            _messageSubscriber.Unsubscribe<AccessoryUseEndNotify>(_accessoryUseEndNotifyHandler.Handle);
            _messageSubscriber.Unsubscribe<ShowEmojiNotify>(_showEmojiNotifyHandler.Handle);
            _messageSubscriber.Unsubscribe<GuideTeamNotify>(_guideTeamNotifyHandler.Handle);
        }
    }
}
