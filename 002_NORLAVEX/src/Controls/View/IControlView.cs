/*
 * Disposable on-screen control view. It raises shoot, aim, slot, reload, kit and accessory events
 * and exposes the weapon control position as a ReactiveProperty. It keeps its weapon slots and
 * selected slot in step with a unit.
 */
using NORLAVEX.Battle.Unit;
using NORLAVEX.Battle.Weapon;
using NORLAVEX.Factory;
using UnityEngine;
using System;
using UniRx;

namespace NORLAVEX.Controls.View
{
    public interface IControlView : IDisposable
    {
        event Action ShootEvent;

        event Action CancelShootEvent;

        event Action ActivateAimEvent;

        event Action<bool> DeactivateAimEvent;

        event Action<int> SelectSlotEvent;

        event Action ReloadEvent;

        event Action<bool> BlockControlEvent;

        event System.Action UseMedicalKitEvent;

        event System.Action UseSteamKitEvent;

        ReactiveProperty<Vector2> WeaponControlPosition { get; }

        bool BlockControl { get; set; }

        /// <summary>
        /// DeactivateControl has only a setter, so callers cannot read it back.
        /// </summary>
        bool DeactivateControl { set; }

        /// <summary>
        /// Takes the icon factory used by the view.
        /// </summary>
        void InitIconFactory(IIconFactory iconFactory);

        void SetWeapon(int index, IWeaponController weaponController);

        void UnsetWeapon(int index);

        void ApplyUnit(IUnitController unit);

        void SetSelectedSlot(int index);

        event System.Action ActivateAccessoryAimEvent;

        event System.Action UseAccessoryEvent;

        event System.Action CancelAccessoryEvent;
    }
}
