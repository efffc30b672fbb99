/*
 * Disposable input strategy for a unit. It raises events for weapon slot selection, manual aim,
 * shooting, reloading, kit use and accessories. It exposes the weapon stick position as a UniRx
 * ReactiveProperty along with its control view, and it takes weapons, a unit and position restore
 * requests.
 */
using NORLAVEX.Battle.Weapon;
using NORLAVEX.Battle.Unit;
using NORLAVEX.Targets;
using UnityEngine;
using NORLAVEX.Controls.View;
using UniRx;

namespace NORLAVEX.Controls
{
    public interface IControlStrategy : System.IDisposable
    {
        event System.Action<int> SelectWeaponSlotEvent;

        event System.Action ActivateManualAimEvent;

        event System.Action<bool> DeactivateManualAimEvent;

        event System.Action WeaponShootEvent;

        event System.Action WeaponShootCancelEvent;

        event System.Action WeaponReloadBeginEvent;

        event System.Action WeaponReloadFinishEvent;

        event System.Action WeaponReloadCancelEvent;

        event System.Action UseMedicalKitEvent;

        event System.Action UseSteamKitEvent;

        event System.Action ActivateAccessoryManualAimEvent;

        event System.Action UseAccessoryEvent;

        event System.Action CancelAccessoryEvent;

        ReactiveProperty<Vector2> WeaponPosition { get; }

        IControlView View { get; }

        void SetWeapon(int index, IWeaponController weaponController);

        void UnsetWeapon(int index, IWeaponController weaponController);

        void SelectWeaponSlot(int slot);

        void ApplyUnit(IUnitController unit);

        /// <summary>
        /// Restores the player to a position over the given time and passes a bool result to the
        /// callback.
        /// </summary>
        void RestorePlayerPosition(Vector3 position, float time, System.Action<bool> callback);
    }
}
