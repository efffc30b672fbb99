using System;
using NORLAVEX.Battle.Unit;
using NORLAVEX.Battle.Weapon;
using NORLAVEX.Controls.View;
using NORLAVEX.Core;
using UniRx;
using UnityEngine;

namespace NORLAVEX.Controls
{
    /// <summary>
    /// The local player's controls: passes the frame ticks on to the control handlers and turns
    /// the input axes into throttle each frame. The on-screen control view and its buttons are not
    /// attached here (View is null).
    /// </summary>
    public sealed class PlayerControlStrategy : IControlAxisStrategy
    {
        private readonly IUpdateSubscriber _updateSubscriber;

        public PlayerControlStrategy(IUpdateSubscriber updateSubscriber)
        {
            _updateSubscriber = updateSubscriber;
            WeaponPosition = new ReactiveProperty<Vector2>(Vector2.zero);
            _updateSubscriber.UpdateEvent += OnUpdate;
            _updateSubscriber.FixedUpdateEvent += OnFixedUpdate;
        }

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
        public event Action<float, float> ThrottleEvent;
        public event Action<float, float> TurnAxisEvent;
        public event Action<float> WeaponThrottleEvent;
        public event Action<float> WeaponTurnAxisEvent;
        public event Action<float> Update;
        public event Action<float> FixedUpdate;
        public event Action<Vector3, float, Action<bool>> RestorePositionEvent;

        public ReactiveProperty<Vector2> WeaponPosition { get; }

        public IControlView View => null;

        public void SetWeapon(int index, IWeaponController weaponController)
        {
        }

        public void UnsetWeapon(int index, IWeaponController weaponController)
        {
        }

        public void SelectWeaponSlot(int slot)
        {
        }

        public void ApplyUnit(IUnitController unit)
        {
        }

        public void RestorePlayerPosition(Vector3 position, float time, Action<bool> callback)
        {
            RestorePositionEvent?.Invoke(position, time, callback);
        }

        public void Dispose()
        {
            _updateSubscriber.UpdateEvent -= OnUpdate;
            _updateSubscriber.FixedUpdateEvent -= OnFixedUpdate;
            WeaponPosition.Dispose();
        }

        private void OnUpdate(float deltaTime)
        {
            ThrottleEvent?.Invoke(Input.GetAxis("Vertical"), Input.GetAxis("Horizontal"));
            Update?.Invoke(deltaTime);
        }

        private void OnFixedUpdate(float deltaTime)
        {
            FixedUpdate?.Invoke(deltaTime);
        }
    }
}
