/*
 * Turns the local player's on-screen and keyboard input into the events that control handlers and
 * the unit listen to. The constructor subscribes to the update ticks and to every view event, and
 * Dispose removes the same subscriptions and disposes the view, so after construction the strategy
 * owns the view's lifetime. Each frame OnUpdate sends throttle and weapon axes before the Update
 * tick, so handlers stepping on Update see this frame's input. ApplyUnit must come first for the
 * reload button to tell a running reload apart.
 */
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
    /// The local player's controls: the on-screen control view's move stick (or, while it rests,
    /// the keyboard axes) becomes throttle each frame, its fire stick the weapon axes, and its
    /// buttons the unit's commands; the frame ticks go on to the control handlers. The reload
    /// button begins a reload, or cancels the one running.
    /// </summary>
    public sealed class PlayerControlStrategy : IControlAxisStrategy
    {
        private readonly IUpdateSubscriber _updateSubscriber;
        private readonly ControlView _view;
        private IUnitController _unit;

        public PlayerControlStrategy(IUpdateSubscriber updateSubscriber, ControlView view)
        {
            _updateSubscriber = updateSubscriber;
            _view = view;
            // Subscribing here makes the strategy live from construction; Dispose must run to
            // detach it from the update source and the view.
            _updateSubscriber.UpdateEvent += OnUpdate;
            _updateSubscriber.FixedUpdateEvent += OnFixedUpdate;

            _view.ShootEvent += OnShoot;
            _view.CancelShootEvent += OnCancelShoot;
            _view.ActivateAimEvent += OnActivateAim;
            _view.DeactivateAimEvent += OnDeactivateAim;
            _view.SelectSlotEvent += OnSelectSlot;
            _view.ReloadEvent += OnReload;
            _view.UseMedicalKitEvent += OnUseMedicalKit;
            _view.UseSteamKitEvent += OnUseSteamKit;
            _view.ActivateAccessoryAimEvent += OnActivateAccessoryAim;
            _view.UseAccessoryEvent += OnUseAccessory;
            _view.CancelAccessoryEvent += OnCancelAccessory;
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

        /// <summary>
        /// This is the view's own property, the one the fire and accessory sticks write, not a
        /// copy.
        /// </summary>
        public ReactiveProperty<Vector2> WeaponPosition => _view.WeaponControlPosition;

        public IControlView View => _view;

        public void SetWeapon(int index, IWeaponController weaponController)
        {
            _view.SetWeapon(index, weaponController);
        }

        public void UnsetWeapon(int index, IWeaponController weaponController)
        {
            // The view clears the slot by index alone; the weapon controller argument is not
            // passed on.
            _view.UnsetWeapon(index);
        }

        public void SelectWeaponSlot(int slot)
        {
            _view.SetSelectedSlot(slot);
        }

        public void ApplyUnit(IUnitController unit)
        {
            _unit = unit;
            _view.ApplyUnit(unit);
        }

        /// <summary>
        /// The strategy only relays the restore to its subscriber, which moves the unit and calls
        /// back; with no subscriber the callback is never invoked.
        /// </summary>
        public void RestorePlayerPosition(Vector3 position, float time, Action<bool> callback)
        {
            RestorePositionEvent?.Invoke(position, time, callback);
        }

        public void Dispose()
        {
            _updateSubscriber.UpdateEvent -= OnUpdate;
            _updateSubscriber.FixedUpdateEvent -= OnFixedUpdate;
            _view.ShootEvent -= OnShoot;
            _view.CancelShootEvent -= OnCancelShoot;
            _view.ActivateAimEvent -= OnActivateAim;
            _view.DeactivateAimEvent -= OnDeactivateAim;
            _view.SelectSlotEvent -= OnSelectSlot;
            _view.ReloadEvent -= OnReload;
            _view.UseMedicalKitEvent -= OnUseMedicalKit;
            _view.UseSteamKitEvent -= OnUseSteamKit;
            _view.ActivateAccessoryAimEvent -= OnActivateAccessoryAim;
            _view.UseAccessoryEvent -= OnUseAccessory;
            _view.CancelAccessoryEvent -= OnCancelAccessory;
            // The view is disposed here as well, which clears its weapon slots and disposes its
            // weapon axis property.
            _view.Dispose();
        }

        private void OnUpdate(float deltaTime)
        {
            // The stick takes priority, and the keyboard axes are read only when the stick is
            // exactly zero: a stick at (0, 0.5) with a key held still gives (0, 0.5).
            var move = _view.MoveControlPosition.Value;
            if (move == Vector2.zero)
            {
                move = new Vector2(Input.GetAxis("Horizontal"), Input.GetAxis("Vertical"));
            }

            // Vertical goes first and horizontal second, the order
            // LegControlHandler.OnThrottle(vertical, horizontal) expects.
            ThrottleEvent?.Invoke(move.y, move.x);
            // The fire stick's y becomes weapon throttle and its x the weapon turn axis.
            WeaponThrottleEvent?.Invoke(WeaponPosition.Value.y);
            WeaponTurnAxisEvent?.Invoke(WeaponPosition.Value.x);
            Update?.Invoke(deltaTime);
        }

        private void OnFixedUpdate(float deltaTime)
        {
            // Fixed ticks pass straight through; LegControlHandler sets the body's velocity on
            // them.
            FixedUpdate?.Invoke(deltaTime);
        }

        private void OnShoot()
        {
            WeaponShootEvent?.Invoke();
        }

        private void OnCancelShoot()
        {
            WeaponShootCancelEvent?.Invoke();
        }

        private void OnActivateAim()
        {
            ActivateManualAimEvent?.Invoke();
        }

        private void OnDeactivateAim(bool cancel)
        {
            DeactivateManualAimEvent?.Invoke(cancel);
        }

        private void OnSelectSlot(int slot)
        {
            SelectWeaponSlotEvent?.Invoke(slot);
        }

        private void OnReload()
        {
            // With no unit or no active weapon the button begins a reload; while the active weapon
            // reloads it cancels instead, so one button toggles both ways.
            var weapon = _unit?.GetActiveWeapon();
            if (weapon != null && weapon.IsReloading())
            {
                WeaponReloadCancelEvent?.Invoke();
            }
            else
            {
                WeaponReloadBeginEvent?.Invoke();
            }
        }

        private void OnUseMedicalKit()
        {
            UseMedicalKitEvent?.Invoke();
        }

        private void OnUseSteamKit()
        {
            UseSteamKitEvent?.Invoke();
        }

        private void OnActivateAccessoryAim()
        {
            ActivateAccessoryManualAimEvent?.Invoke();
        }

        private void OnUseAccessory()
        {
            UseAccessoryEvent?.Invoke();
        }

        private void OnCancelAccessory()
        {
            CancelAccessoryEvent?.Invoke();
        }
    }
}
