/*
 * Controller for a battle unit that combines the destroyable, shooter and disposable roles. It
 * gathers the unit's view, model, input, aiming, targeting and inventory objects behind one
 * interface. Weapons live in numbered slots, and ActiveWeaponSlot and GetActiveWeapon report the
 * slot and weapon currently in use.
 */
using NORLAVEX.Battle.Destroyable;
using NORLAVEX.Battle.Inventory;
using NORLAVEX.Battle.Targeting.Aiming;
using NORLAVEX.Battle.Targeting.TargetSelection;
using NORLAVEX.Battle.Unit.ControlHandler;
using NORLAVEX.Battle.Weapon;
using NORLAVEX.Controls;
using System;
using System.Collections.Generic;
using NORLAVEX.Targets;
using NORLAVEX.Targets.Pointers;
using NORLAVEX.UI.Game;

namespace NORLAVEX.Battle.Unit
{
    public interface IUnitController : IDestroyableController, IShooter, IDisposable
    {
        IUnitView View { get; }

        IInfoView InfoView { get; }

        IUnitModel Model { get; }

        IControlStrategy ControlStrategy { get; }

        IWeaponPointer WeaponPointer { get; }

        ITargetSelectable Target { get; }

        IInventory Inventory { get; }

        UnitDebugInfo UnitDebugInfo { get; }

        ITargetManager TargetManager { get; set; }

        int ActiveWeaponSlot { get; }

        bool WeaponSwitching { get; }

        /// <summary>
        /// Places a weapon controller and its aim controller in the given slot, together with a
        /// flag saying whether the weapon is active.
        /// </summary>
        void SetWeapon(int index, IWeaponController weaponController, IAimController aimController, bool active);

        void UnsetWeapon(int slotIndex);

        /// <summary>
        /// Binds a control strategy and a list of control handlers in a single call.
        /// </summary>
        void ApplyControl(IControlStrategy controlStrategy, List<IControlHandler> controlHandlers);

        void AddWeaponPointer(IWeaponPointer weaponPointer);

        void ApplyInfoView(IInfoView infoView);

        IWeaponController GetActiveWeapon();

        void AbortReload();
    }
}
