using System;
using NORLAVEX.Battle.Messages;
using NORLAVEX.Battle.Messages.Domain.Sync;
using NORLAVEX.Battle.Unit;
using NORLAVEX.Battle.Weapon;
using NORLAVEX.Controls.View;
using UniRx;
using UnityEngine;

namespace NORLAVEX.Controls
{
    /// <summary>
    /// Drives another player's unit from the server: each position update addressed to its player
    /// id becomes a position and rotation for the move handler, and a slot change selects the
    /// weapon slot. It has no on-screen view and no stick, so the input events stay silent.
    /// </summary>
    public sealed class NetworkControlStrategy : IControlTransitionStrategy
    {
        private readonly int _playerId;
        private readonly IMessageSubscriber _messageSubscriber;
        private IUnitController _unit;
        private Quaternion _rotation = Quaternion.identity;

        public NetworkControlStrategy(int playerId, IMessageSubscriber messageSubscriber)
        {
            _playerId = playerId;
            _messageSubscriber = messageSubscriber;
            WeaponPosition = new ReactiveProperty<Vector2>(Vector2.zero);

            _messageSubscriber.Subscribe<UpdatePositionSync>(OnUpdatePosition);
            _messageSubscriber.Subscribe<SelectWeaponSlotSync>(OnSelectWeaponSlot);
        }

        public event Action<Vector3, Quaternion> PositionRotationEvent;
        public event Action<int> SelectWeaponSlotEvent;
        public event Action ActivateManualAimEvent;
        public event Action<bool> DeactivateManualAimEvent;
        public event Action WeaponShootEvent;
        public event Action WeaponShootCancelEvent;
        public event Action WeaponReloadBeginEvent;
        public event Action WeaponReloadFinishEvent;
        public event Action WeaponReloadCancelEvent;
        public event Action UseMedicalKitEvent;
        public event Action UseSteamKitEvent;
        public event Action ActivateAccessoryManualAimEvent;
        public event Action UseAccessoryEvent;
        public event Action CancelAccessoryEvent;

        public ReactiveProperty<Vector2> WeaponPosition { get; }

        public IControlView View => null;

        public void SetWeapon(int index, IWeaponController weaponController)
        {
        }

        public void UnsetWeapon(int index, IWeaponController weaponController)
        {
        }

        /// <summary>
        /// The server picks the slot of a remote unit, so a local request changes nothing.
        /// </summary>
        public void SelectWeaponSlot(int slot)
        {
        }

        public void ApplyUnit(IUnitController unit)
        {
            _unit = unit;
        }

        /// <summary>
        /// Moves the unit straight to the position, keeping the last rotation.
        /// </summary>
        public void RestorePlayerPosition(Vector3 position, float time, Action<bool> callback)
        {
            PositionRotationEvent?.Invoke(position, _rotation);
            callback?.Invoke(true);
        }

        public void Dispose()
        {
            _messageSubscriber.Unsubscribe<UpdatePositionSync>(OnUpdatePosition);
            _messageSubscriber.Unsubscribe<SelectWeaponSlotSync>(OnSelectWeaponSlot);
            WeaponPosition.Dispose();
        }

        private void OnUpdatePosition(UpdatePositionSync sync)
        {
            if (sync.PlayerId != _playerId)
            {
                return;
            }

            _rotation = Quaternion.Euler(sync.BodyRotation);
            if (_unit != null)
            {
                _unit.Model.SyncVelocity = sync.Velocity;
            }

            PositionRotationEvent?.Invoke(sync.Position, _rotation);
        }

        private void OnSelectWeaponSlot(SelectWeaponSlotSync sync)
        {
            if (sync.PlayerId != _playerId)
            {
                return;
            }

            SelectWeaponSlotEvent?.Invoke(sync.Slot);
        }
    }
}
