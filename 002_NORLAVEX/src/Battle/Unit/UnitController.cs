/*
 * Ties a unit's view, model and inventory together, and at construction hooks it to the frame
 * update and to the view's WeaponSwitched event. Weapons live in the inventory's two weapon slots,
 * with their aim controllers kept alongside by slot index. Every weapon change is passed on to the
 * control strategy once one is applied. A slot selection starts a switch that blocks further
 * selections until the view reports it finished, after which subclasses get OnWeaponSwitched.
 * OnDispose removes the subscriptions and disposes the handlers, the held weapons, the target and
 * the view.
 */
using System.Collections.Generic;
using NORLAVEX.Battle.Destroyable;
using NORLAVEX.Battle.Inventory;
using NORLAVEX.Battle.Targeting.Aiming;
using NORLAVEX.Battle.Targeting.TargetSelection;
using NORLAVEX.Battle.Unit.ControlHandler;
using NORLAVEX.Battle.Weapon;
using NORLAVEX.Controls;
using NORLAVEX.Core;
using NORLAVEX.Targets;
using NORLAVEX.Targets.Pointers;
using NORLAVEX.UI.Game;
using UnityEngine;

namespace NORLAVEX.Battle.Unit
{
    /// <summary>
    /// Unit shared by the local player and remote players: two weapon slots with their aims, the
    /// control strategy and its handlers, the target other units aim at, and the per-frame view
    /// update. A slot change runs while the view plays the switch and ends on its WeaponSwitched.
    /// </summary>
    public abstract class UnitController : DestroyableController, IUnitController
    {
        /// <summary>
        /// Also sizes _aimControllers. GetWeaponSlot maps index 0 to WeaponSlot1 and every other
        /// index to WeaponSlot2.
        /// </summary>
        private const int SlotCount = 2;

        private readonly IUpdateSubscriber _updateSubscriber;
        private readonly IAimController[] _aimControllers = new IAimController[SlotCount];
        /// <summary>
        /// Starts as an empty list so DisposeControlHandlers works even before ApplyControl has
        /// run.
        /// </summary>
        private List<IControlHandler> _controlHandlers = new List<IControlHandler>();

        protected UnitController(IUpdateSubscriber updateSubscriber, IUnitView view, IUnitModel model, IInventory inventory)
            : base(view, model)
        {
            _updateSubscriber = updateSubscriber;
            View = view;
            Model = model;
            Inventory = inventory;
            UnitDebugInfo = new UnitDebugInfo();
            Target = new Target(this);

            View.WeaponSwitched += OnViewWeaponSwitched;
            _updateSubscriber.UpdateEvent += OnUpdate;
        }

        public IUnitView View { get; }
        public IInfoView InfoView { get; private set; }
        public IUnitModel Model { get; }
        public IControlStrategy ControlStrategy { get; private set; }
        public IWeaponPointer WeaponPointer { get; private set; }
        public ITargetSelectable Target { get; }
        public IInventory Inventory { get; }
        public UnitDebugInfo UnitDebugInfo { get; }
        public ITargetManager TargetManager { get; set; }
        public int ActiveWeaponSlot { get; private set; }
        public bool WeaponSwitching { get; private set; }

        public void SetWeapon(int index, IWeaponController weaponController, IAimController aimController, bool active)
        {
            var slot = GetWeaponSlot(index);
            // Callers that replace a weapon, such as PickupManager, call UnsetWeapon first, which
            // disposes the old controller.
            slot.Clear();
            slot.Put(weaponController);
            _aimControllers[index] = aimController;

            // The weapon is attached only when the view has a container for this index.
            if (index < View.WeaponContainers.Count)
            {
                weaponController.SetWeaponContainer(View.WeaponContainers[index], Vector3.zero);
            }

            ControlStrategy?.SetWeapon(index, weaponController);

            // Activation sets the slot directly with a switch time of 0 and never sets
            // WeaponSwitching. As a result, OnViewWeaponSwitched drops the view's event for this
            // switch and OnWeaponSwitched is not called.
            if (active)
            {
                ActiveWeaponSlot = index;
                View.SwitchWeapon(index, weaponController.WeaponModel.WeaponAnimationType, 0f);
                ControlStrategy?.SelectWeaponSlot(index);
            }
        }

        public void UnsetWeapon(int slotIndex)
        {
            var slot = GetWeaponSlot(slotIndex);
            var weaponController = slot.Peek();
            // An empty slot is left as it is.
            if (weaponController == null)
            {
                return;
            }

            // Reload is aborted only when the active weapon is removed. ActiveWeaponSlot keeps
            // pointing at the slot, which is now empty.
            if (slotIndex == ActiveWeaponSlot)
            {
                AbortReload();
            }

            slot.Clear();
            _aimControllers[slotIndex] = null;
            ControlStrategy?.UnsetWeapon(slotIndex, weaponController);
            // The controller is disposed last, after the strategy has been told it is gone.
            weaponController.Dispose();
        }

        /// <summary>
        /// The old handlers are disposed; each new one gets the rigidbody and this unit, then is
        /// enabled. The weapons already held are handed to the new strategy.
        /// </summary>
        public void ApplyControl(IControlStrategy controlStrategy, List<IControlHandler> controlHandlers)
        {
            DisposeControlHandlers();
            if (ControlStrategy != null)
            {
                // Unhooking the old strategy stops it from changing slots on this unit.
                ControlStrategy.SelectWeaponSlotEvent -= SelectWeaponSlot;
            }

            ControlStrategy = controlStrategy;
            _controlHandlers = controlHandlers ?? new List<IControlHandler>();

            ControlStrategy.ApplyUnit(this);
            ControlStrategy.SelectWeaponSlotEvent += SelectWeaponSlot;
            // The new strategy first learns the weapons already held, then the current slot, so
            // replacing the strategy mid-battle keeps it in step with the unit.
            for (var i = 0; i < SlotCount; i++)
            {
                var weaponController = Inventory.GetWeapon(i);
                if (weaponController != null)
                {
                    ControlStrategy.SetWeapon(i, weaponController);
                }
            }

            ControlStrategy.SelectWeaponSlot(ActiveWeaponSlot);

            foreach (var handler in _controlHandlers)
            {
                handler.ApplyRigidbody(View.Rigidbody);
                handler.ApplyMech(this);
                handler.Enable();
            }
        }

        public void AddWeaponPointer(IWeaponPointer weaponPointer)
        {
            WeaponPointer = weaponPointer;
        }

        public void ApplyInfoView(IInfoView infoView)
        {
            InfoView = infoView;
            infoView.ApplyTargetContainer(View.TargetContainer);
        }

        public IWeaponController GetActiveWeapon()
        {
            return Inventory.GetWeapon(ActiveWeaponSlot);
        }

        public IAimController GetActiveAim()
        {
            // Null when no aim controller is set for the active slot.
            return _aimControllers[ActiveWeaponSlot];
        }

        public void AbortReload()
        {
            var rangedWeapon = GetActiveWeapon() as IRangedWeaponController;
            rangedWeapon?.AbortReload();
        }

        /// <summary>
        /// Fires the active weapon: the holder is stamped on the shot data and the body turns to
        /// the shot direction for the aim's shoot animation time.
        /// </summary>
        public void Shoot(WeaponShootData data)
        {
            var weaponController = GetActiveWeapon();
            if (weaponController == null)
            {
                return;
            }

            data.WeaponHolder = this;
            var aimController = GetActiveAim();
            // Without an aim controller, the turn lasts 0 seconds.
            var animationTime = aimController?.ShootAnimationTime ?? 0f;
            View.RotateToTarget(data.Direction, data.Target != null, animationTime, animationTime);
            weaponController.Shoot(data);
            View.RealShoot();
        }

        /// <summary>
        /// Ignored while a switch is running, for the slot already active or for an empty slot.
        /// </summary>
        public void SelectWeaponSlot(int slot)
        {
            if (slot == ActiveWeaponSlot || WeaponSwitching)
            {
                return;
            }

            var weaponController = Inventory.GetWeapon(slot);
            if (weaponController == null)
            {
                return;
            }

            // The reload is aborted before ActiveWeaponSlot changes, because AbortReload acts on
            // whichever weapon is active.
            AbortReload();
            ActiveWeaponSlot = slot;
            // Stays true until the view raises WeaponSwitched, and any selection made in the
            // meantime is ignored.
            WeaponSwitching = true;
            ControlStrategy?.SelectWeaponSlot(slot);
            View.SwitchWeapon(slot, weaponController.WeaponModel.WeaponAnimationType, weaponController.WeaponModel.SwitchTime);
        }

        protected virtual void OnWeaponSwitched(int slot)
        {
        }

        protected override void OnDispose()
        {
            _updateSubscriber.UpdateEvent -= OnUpdate;
            View.WeaponSwitched -= OnViewWeaponSwitched;
            if (ControlStrategy != null)
            {
                ControlStrategy.SelectWeaponSlotEvent -= SelectWeaponSlot;
            }

            DisposeControlHandlers();
            // Weapons still held are disposed together with the unit.
            for (var i = 0; i < SlotCount; i++)
            {
                Inventory.GetWeapon(i)?.Dispose();
            }

            Target.Dispose();
            View.Dispose();
        }

        /// <summary>
        /// The unit turns to the target its target manager holds.
        /// </summary>
        private void OnUpdate(float deltaTime)
        {
            // A missing target manager or active target passes null as the target.
            View.SetTarget(TargetManager?.ActiveTarget?.Target.TargetTransform);
            View.UpdateView(deltaTime);
            UnitDebugInfo.MoveSpeed = Model.MoveSpeed.Value;
            UnitDebugInfo.ActiveWeaponSlot = ActiveWeaponSlot;
        }

        private void OnViewWeaponSwitched()
        {
            // Events for switches that SelectWeaponSlot did not start are ignored.
            if (!WeaponSwitching)
            {
                return;
            }

            WeaponSwitching = false;
            OnWeaponSwitched(ActiveWeaponSlot);
        }

        private void DisposeControlHandlers()
        {
            foreach (var handler in _controlHandlers)
            {
                handler.Disable();
                handler.Dispose();
            }

            _controlHandlers.Clear();
        }

        private Inventory.Slots.INonStackableSlot<IWeaponController> GetWeaponSlot(int index)
        {
            return index == 0 ? Inventory.WeaponSlot1 : Inventory.WeaponSlot2;
        }
    }
}
