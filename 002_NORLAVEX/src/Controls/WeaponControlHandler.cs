/*
 * Turns the strategy's weapon events into calls on the local unit. Enable subscribes the handlers,
 * and Disable or Dispose removes them; each does nothing when the handler is already in that
 * state. ApplyMech must supply a LocalUnitController first, because any other controller leaves
 * the unit null and shooting, aiming and reloading then do nothing. The two stick axes are stored
 * as they arrive, and the per-update rotation reads them only while the aim flag is set.
 * OnActivateAim sets that flag and OnDeactivateAim clears it.
 */
using NORLAVEX.Battle.Unit;
using NORLAVEX.Battle.Unit.ControlHandler;
using NORLAVEX.Battle.Weapon;
using UnityEngine;

namespace NORLAVEX.Controls
{
    /// <summary>
    /// Fires, aims and reloads the local unit's active weapon from the strategy: a shot goes
    /// through the weapon manager with the active slot's aim; manual aim activates the weapon
    /// pointer for the active weapon, turns it by the weapon stick each update, and on release fires along it unless
    /// cancelled. A reload the weapon can start (its magazine is not full and rounds are left) is
    /// announced through the weapon manager as begun, and then as finished with the rounds loaded
    /// or as cancelled.
    /// </summary>
    public sealed class WeaponControlHandler : IControlHandler
    {
        private readonly IControlAxisStrategy _strategy;
        /// <summary>
        /// Null until ApplyMech receives a LocalUnitController; every handler works on this unit.
        /// </summary>
        private LocalUnitController _unit;
        /// <summary>
        /// Last weapon-stick axis values. They are not reset when aiming ends, so the next aim
        /// starts rotating with them until new axis events arrive.
        /// </summary>
        private float _vertical;
        private float _horizontal;
        /// <summary>
        /// Set only when activation found both an active weapon and a weapon pointer; it guards
        /// deactivation and rotation.
        /// </summary>
        private bool _aiming;
        private bool _enabled;

        public WeaponControlHandler(IControlAxisStrategy strategy)
        {
            _strategy = strategy;
        }

        public float Speed { get; set; }

        public void ApplyRigidbody(Rigidbody rigidbody)
        {
        }

        public void ApplyMech(IUnitController unitController)
        {
            // The as-cast gives null for any controller that is not a LocalUnitController, and the
            // pointer then receives no strategy.
            _unit = unitController as LocalUnitController;
            _unit?.WeaponPointer?.ApplyControlStrategy(_strategy);
        }

        public void Enable()
        {
            // The guard keeps the handlers from being added twice, which would run each handler
            // twice per event.
            if (_enabled)
            {
                return;
            }

            _enabled = true;
            _strategy.WeaponShootEvent += OnShoot;
            _strategy.ActivateManualAimEvent += OnActivateAim;
            _strategy.DeactivateManualAimEvent += OnDeactivateAim;
            _strategy.WeaponThrottleEvent += OnWeaponThrottle;
            _strategy.WeaponTurnAxisEvent += OnWeaponTurnAxis;
            _strategy.WeaponReloadBeginEvent += OnReloadBegin;
            _strategy.WeaponReloadCancelEvent += OnReloadCancel;
            _strategy.Update += OnUpdate;
        }

        public void Disable()
        {
            if (!_enabled)
            {
                return;
            }

            _enabled = false;
            _strategy.WeaponShootEvent -= OnShoot;
            _strategy.ActivateManualAimEvent -= OnActivateAim;
            _strategy.DeactivateManualAimEvent -= OnDeactivateAim;
            _strategy.WeaponThrottleEvent -= OnWeaponThrottle;
            _strategy.WeaponTurnAxisEvent -= OnWeaponTurnAxis;
            _strategy.WeaponReloadBeginEvent -= OnReloadBegin;
            _strategy.WeaponReloadCancelEvent -= OnReloadCancel;
            _strategy.Update -= OnUpdate;
        }

        public void Dispose()
        {
            Disable();
        }

        private void OnShoot()
        {
            if (_unit == null || !_unit.Model.IsAlive)
            {
                return;
            }

            var weapon = _unit.GetActiveWeapon();
            if (weapon == null)
            {
                return;
            }

            // When the weapon cannot shoot, the empty-magazine event is raised with its model
            // instead of firing.
            if (weapon.CanShoot())
            {
                _unit.WeaponManager.Shoot(_unit.GetActiveAim());
            }
            else
            {
                _unit.WeaponManager.InvokeEmptyMagazineShootEvent(weapon.WeaponModel);
            }
        }

        private void OnActivateAim()
        {
            var weapon = _unit?.GetActiveWeapon();
            if (weapon == null || _unit.WeaponPointer == null)
            {
                return;
            }

            _aiming = true;
            // The pointer receives the weapon model before Activate, which also takes the unit's
            // target manager.
            _unit.WeaponPointer.ApplyWeapon(weapon.WeaponModel);
            _unit.WeaponPointer.Activate(weapon.WeaponModel, _unit.TargetManager);
            _unit.WeaponManager.InvokeAimActivateEvent(weapon);
        }

        private void OnDeactivateAim(bool cancel)
        {
            // A deactivation without a matching activation is ignored, so a release while no
            // weapon was active neither fires nor raises the deactivate event.
            if (!_aiming)
            {
                return;
            }

            _aiming = false;
            // A release that is not cancelled shoots through OnShoot, so the same alive, weapon
            // and magazine checks apply, and the shot comes before the pointer is deactivated.
            if (!cancel)
            {
                OnShoot();
            }

            var weapon = _unit.GetActiveWeapon();
            _unit.WeaponPointer.Deactivate();
            _unit.WeaponManager.InvokeAimDeactivateEvent(weapon, cancel);
        }

        private void OnReloadBegin()
        {
            // Only ranged weapons reload; the as-cast turns any other active weapon into a no-op.
            var weapon = _unit?.GetActiveWeapon() as IRangedWeaponController;
            if (weapon == null || !_unit.Model.IsAlive)
            {
                return;
            }

            var weaponManager = _unit.WeaponManager;
            var view = _unit.View;
            // The first callback only ends the view's reload, the second also raises the cancel
            // event, and the third is the manager's finish handler. The return value tells whether
            // the reload started, and only then do the view and the begin event follow.
            if (weapon.Reload(view.EndReloadWeapon, () =>
                {
                    view.EndReloadWeapon();
                    weaponManager.InvokeWeaponReloadCancelEvent();
                }, weaponManager.InvokeWeaponReloadFinishEvent))
            {
                view.BeginReloadWeapon();
                weaponManager.InvokeWeaponReloadBeginEvent();
            }
        }

        private void OnReloadCancel()
        {
            // The cancel goes straight to the unit, with no alive or weapon check here.
            _unit?.AbortReload();
        }

        private void OnWeaponThrottle(float vertical)
        {
            _vertical = vertical;
        }

        private void OnWeaponTurnAxis(float horizontal)
        {
            _horizontal = horizontal;
        }

        private void OnUpdate(float deltaTime)
        {
            // Rotation runs only while aiming and is scaled by the frame's deltaTime.
            if (_aiming)
            {
                _unit.WeaponPointer.Rotate(_vertical, _horizontal, deltaTime);
            }
        }
    }
}
