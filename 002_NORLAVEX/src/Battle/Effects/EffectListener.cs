/*
 * Turns battle messages and the unit-created signal into effect changes on units through the
 * effect manager. Initialize subscribes every handler and Dispose removes them, so effects only
 * react between those two calls. Handlers for local notifications act on the player unit stored
 * when its creation signal arrives. Sync handlers look up the unit by id through the mapper. Most
 * events reset the stealth effect, while a reload pauses stealth until the reload finishes or is
 * cancelled.
 */
using JetBrains.Annotations;
using NORLAVEX.Battle.Effects.Domain;
using NORLAVEX.Battle.Mapping;
using NORLAVEX.Battle.Messages;
using NORLAVEX.Battle.Messages.Domain.Notify;
using NORLAVEX.Battle.Messages.Domain.Sync;
using NORLAVEX.Battle.Signals;
using NORLAVEX.Battle.Unit;
using Zenject;

namespace NORLAVEX.Battle.Effects
{
    public class EffectListener : IInitializable, System.IDisposable
    {
        [Inject] [UsedImplicitly] private IMessageSubscriber _messageSubscriber;
        [Inject] [UsedImplicitly] private IEffectManager _effectManager;
        [Inject] [UsedImplicitly] private UnitIdMapper _unitMapper;
        [Inject] [UsedImplicitly] readonly SignalBus _signalBus;

        /// <summary>
        /// Player unit captured in OnUnitCreated and cleared in Dispose. The local-notify handlers
        /// dereference it without a check, so they rely on the player unit having been created
        /// before any of those notifications arrive.
        /// </summary>
        private IUnitController _locaUnitController;

        public void Initialize()
        {
            _signalBus.Subscribe<UnitCreatedSignal>(OnUnitCreated);

            // messages effects
            _messageSubscriber.Subscribe<WeaponShootNotify>(OnLocalWeaponShoot);
            _messageSubscriber.Subscribe<WeaponShootSync>(OnNetworkWeaponShoot);
            _messageSubscriber.Subscribe<ReloadWeaponBeginNotify>(OnReloadWeaponBegin);
            _messageSubscriber.Subscribe<ReloadWeaponFinishNotify>(OnReloadWeaponFinish);
            _messageSubscriber.Subscribe<ReloadWeaponCancelNotify>(OnReloadWeaponCancel);

            _messageSubscriber.Subscribe<AimActivateNotify>(OnAimActivate);
            _messageSubscriber.Subscribe<AimDeactivateNotify>(OnAimDeactivate);
            _messageSubscriber.Subscribe<DealDamageSync>(OnDealDamage);
            _messageSubscriber.Subscribe<PickupItemSync>(OnPickupItem);
            _messageSubscriber.Subscribe<UseKitEndSync>(OnEndUseKit);
        }

        public void Dispose()
        {
            // TryUnsubscribe does not throw when the subscription is already gone.
            _signalBus.TryUnsubscribe<UnitCreatedSignal>(OnUnitCreated);

            _messageSubscriber.Unsubscribe<WeaponShootNotify>(OnLocalWeaponShoot);
            _messageSubscriber.Unsubscribe<WeaponShootSync>(OnNetworkWeaponShoot);
            _messageSubscriber.Unsubscribe<ReloadWeaponBeginNotify>(OnReloadWeaponBegin);
            _messageSubscriber.Unsubscribe<ReloadWeaponFinishNotify>(OnReloadWeaponFinish);
            _messageSubscriber.Unsubscribe<ReloadWeaponCancelNotify>(OnReloadWeaponCancel);

            _messageSubscriber.Unsubscribe<AimActivateNotify>(OnAimActivate);
            _messageSubscriber.Unsubscribe<AimDeactivateNotify>(OnAimDeactivate);
            _messageSubscriber.Unsubscribe<DealDamageSync>(OnDealDamage);
            _messageSubscriber.Unsubscribe<PickupItemSync>(OnPickupItem);
            _messageSubscriber.Unsubscribe<UseKitEndSync>(OnEndUseKit);
            
            _locaUnitController = null;
        }

        private void OnUnitCreated(UnitCreatedSignal unitCreatedSignal)
        {
            // Only the player's unit is kept; if a second player unit is created, it replaces the
            // first.
            if (unitCreatedSignal.UnitController.Model.IsPlayer)
            {
                _locaUnitController = unitCreatedSignal.UnitController;
            }
        }

        private void OnLocalWeaponShoot(WeaponShootNotify shootNotify)
        {
            // A local shot applies the active weapon's shoot move effect and then resets stealth.
            ShootEffect effect = _locaUnitController.GetActiveWeapon().WeaponModel.ShootMoveEffect;
            _effectManager.ApplyEffect(_locaUnitController, effect);
            _effectManager.ResetEffect(_locaUnitController, typeof(StealthEffect));
        }

        private void OnNetworkWeaponShoot(WeaponShootSync shootSync)
        {
            // A networked shot only resets the shooter's stealth and applies no move effect; the
            // shooter is found by PlayerId.
            _effectManager.ResetEffect(_unitMapper.GetItem(shootSync.PlayerId), typeof(StealthEffect));
        }

        private void OnReloadWeaponBegin(ReloadWeaponBeginNotify reloadWeaponBeginNotify)
        {
            MoveEffect effect = _locaUnitController.GetActiveWeapon().WeaponModel.ReloadMoveEffect;
            _effectManager.ApplyEffect(_locaUnitController, effect);
            _effectManager.ResetEffect(_locaUnitController, typeof(StealthEffect));
            // Stealth is reset first and then paused, so it starts again from its reset state and
            // stays paused for the whole reload. Finish or cancel unpauses it.
            _effectManager.PauseEffect(_locaUnitController, typeof(StealthEffect));
        }
        private void OnReloadWeaponFinish(ReloadWeaponFinishNotify reloadWeaponFinishNotify)
        {
            // The reload effect is read again from the current active weapon, so it matches the
            // effect applied at reload begin only if the active weapon has not changed since then.
            MoveEffect effect = _locaUnitController.GetActiveWeapon().WeaponModel.ReloadMoveEffect;
            _effectManager.RemoveEffect(_locaUnitController, effect);
            _effectManager.UnpauseEffect(_locaUnitController, typeof(StealthEffect));
        }
        /// <summary>
        /// Cancel undoes the reload exactly as finish does.
        /// </summary>
        private void OnReloadWeaponCancel(ReloadWeaponCancelNotify reloadWeaponCancelNotify)
        {
            MoveEffect effect = _locaUnitController.GetActiveWeapon().WeaponModel.ReloadMoveEffect;
            _effectManager.RemoveEffect(_locaUnitController, effect);
            _effectManager.UnpauseEffect(_locaUnitController, typeof(StealthEffect));
        }

        private void OnAimActivate(AimActivateNotify aimActivateNotify)
        {
            // The aim effect comes from the message itself, so removal in OnAimDeactivate matches
            // only if the deactivate message carries the same effect.
            _effectManager.ApplyEffect(_locaUnitController, aimActivateNotify.MoveEffect);
        }
        private void OnAimDeactivate(AimDeactivateNotify aimDeactivateNotify)
        {
            _effectManager.RemoveEffect(_locaUnitController, aimDeactivateNotify.MoveEffect);
        }
        private void OnDealDamage(DealDamageSync dealDamageSync)
        {
            var unitController = _unitMapper.GetItem(dealDamageSync.TargetId);
            // The damage target may not be mapped to a unit, in which case nothing is reset.
            if(unitController != null)
                _effectManager.ResetEffect(unitController, typeof(StealthEffect));
        }
        private void OnPickupItem(PickupItemSync pickupItemSync)
        {
            _effectManager.ResetEffect(_unitMapper.GetItem(pickupItemSync.PlayerId), typeof(StealthEffect));
        }

        private void OnEndUseKit(UseKitEndSync useKitEndSync)
        {
            _effectManager.ResetEffect(_unitMapper.GetItem(useKitEndSync.PlayerId), typeof(StealthEffect));
            // Ending any kit resets the user's stealth; only a medical kit also applies a
            // HealEffect, and a new one is created for each use.
            if (useKitEndSync.Type == Torderia.Messaging.Protocol.Dto.Enums.KitType.Medical)
            {
                _effectManager.ApplyEffect(_unitMapper.GetItem(useKitEndSync.PlayerId), new HealEffect());
            }
        }
    }
}
