/*
 * Keeps the local unit's selected pickup in step with the scanner's DetectedSceneObjectSync
 * messages and raises select, deselect and resource-replacement events for listeners. Requests go
 * to the server as PickupItemNotify messages: Pickup builds them grouped from a collection, and
 * Swap builds one from the selected object. The server's answer arrives as PickupItemSync and is
 * applied to the unit's inventory. Initialize subscribes to both syncs and Dispose unsubscribes.
 * Init must supply the unit first, because without it pickup syncs are ignored, the backpack never
 * counts as full, and Pickup reads the unit's inventory.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using NORLAVEX.Battle.Accessories;
using NORLAVEX.Battle.Inventory;
using NORLAVEX.Battle.SceneObjects.Domain;
using NORLAVEX.Battle.Targeting.Aiming;
using NORLAVEX.DesignModel;
using NORLAVEX.Factory;
using NORLAVEX.Battle.Messages;
using NORLAVEX.Battle.Messages.Domain.Notify;
using NORLAVEX.Battle.Messages.Domain.Sync;
using NORLAVEX.Battle.SceneObjects;
using Torderia.Messaging.Protocol.Dto.Enums;
using Zenject;

namespace NORLAVEX.Battle.Unit
{
    /// <summary>
    /// Pickups of the local unit: the item the scanner detects becomes the selected one; picking
    /// up asks the server with one PickupItemNotify per container and item type (a weapon taken
    /// while both weapon slots are full replaces the active one). A resource selected while the
    /// backpack is full offers a replacement, done by Swap with the resource to drop. What the
    /// server gives the unit goes into its inventory.
    /// </summary>
    public class PickupManager : IPickupManager
    {
        [Inject]
        private IMessageSubscriber _messageSubscriber;

        [Inject]
        private IMessageNotifier _messageNotifier;

        [Inject]
        private IWeaponFactory _weaponFactory;

        [Inject]
        private IDesignSnapshot _designSnapshot;

        [Inject]
        private IBattleManager _battleManager;

        private IUnitController _unitController;
        /// <summary>
        /// True while a replacement offer is open, so DeactivateResourceReplacement raises its
        /// event only once per offer.
        /// </summary>
        private bool _resourceReplacement;

        public event Action<ISceneObjectModel> ItemSelected;
        public event Action ItemDeselected;
        public event Action<ISceneObjectModel> ResourceReplacementActivated;
        public event Action ResourceReplacementDeactivated;

        public ISceneObjectModel SelectedObject { get; private set; }

        public void Initialize()
        {
            _messageSubscriber.Subscribe<DetectedSceneObjectSync>(OnDetectedSceneObject);
            _messageSubscriber.Subscribe<PickupItemSync>(OnPickupItem);
        }

        public void Dispose()
        {
            _messageSubscriber.Unsubscribe<DetectedSceneObjectSync>(OnDetectedSceneObject);
            _messageSubscriber.Unsubscribe<PickupItemSync>(OnPickupItem);
        }

        public void Init(IUnitController unitController)
        {
            _unitController = unitController;
        }

        public void Pickup(Collection<ISceneObjectModel> sceneObject)
        {
            // Sends one message per distinct container and pickup type. For example, two ammo
            // items and a weapon from the same container produce two messages.
            foreach (var group in sceneObject.GroupBy(o => new { o.ContainerId, o.RuntimeType }))
            {
                var message = _messageNotifier.GetMessage<PickupItemNotify>();
                message.ContainerId = group.Key.ContainerId;
                message.RuntimeType = group.Key.RuntimeType;
                foreach (var model in group)
                {
                    message.RuntimeIds.Add(model.RuntimeId);
                }

                // With both weapon slots occupied, the message names the active weapon's runtime
                // id to be swapped out.
                if (group.Key.RuntimeType == PickupType.Weapon && _unitController.Inventory.GetWeapon(0) != null && _unitController.Inventory.GetWeapon(1) != null)
                {
                    message.SwapRuntimeId = _unitController.GetActiveWeapon().WeaponModel.RuntimeId;
                }

                _messageNotifier.Send(message);
            }
        }

        /// <summary>
        /// Picks up the selected item, dropping the item with the given runtime id for it.
        /// </summary>
        public void Swap(int dropObjectRuntimeId)
        {
            // With nothing selected there is nothing to pick up, so no message is sent.
            if (SelectedObject == null)
            {
                return;
            }

            var message = _messageNotifier.GetMessage<PickupItemNotify>();
            message.ContainerId = SelectedObject.ContainerId;
            message.RuntimeType = SelectedObject.RuntimeType;
            message.RuntimeIds.Add(SelectedObject.RuntimeId);
            message.SwapRuntimeId = dropObjectRuntimeId;
            _messageNotifier.Send(message);

            // The offer closes right after sending, without waiting for the server's answer.
            DeactivateResourceReplacement();
        }

        public void DeactivateResourceReplacement()
        {
            if (!_resourceReplacement)
            {
                return;
            }

            _resourceReplacement = false;
            ResourceReplacementDeactivated?.Invoke();
        }

        private void OnDetectedSceneObject(DetectedSceneObjectSync message)
        {
            var model = message.SceneObject != null ? message.SceneObject.Model : null;
            // The same object reported again raises no events, so an open offer stays open.
            if (model == SelectedObject)
            {
                return;
            }

            // Any change of selection closes an open offer before the new object is judged.
            DeactivateResourceReplacement();
            SelectedObject = model;
            if (model == null)
            {
                ItemDeselected?.Invoke();
                return;
            }

            ItemSelected?.Invoke(model);
            // The offer opens only for a resource while the backpack is full. Other item types
            // never open it.
            if (model.RuntimeType == PickupType.Resource && IsBackpackFull())
            {
                _resourceReplacement = true;
                ResourceReplacementActivated?.Invoke(model);
            }
        }

        /// <summary>
        /// Puts what the local unit picked up into its inventory; a weapon takes the slot of the
        /// weapon it replaced, or the empty one.
        /// </summary>
        private void OnPickupItem(PickupItemSync message)
        {
            // Ignores pickups by other players, and all pickups before Init.
            if (_unitController == null || message.PlayerId != _battleManager.PlayerId)
            {
                return;
            }

            var inventory = _unitController.Inventory;
            foreach (var item in message.PickupItems)
            {
                switch (item.RuntimeType)
                {
                    case PickupType.Weapon:
                        var dropped = message.DroppedItems.Find(d => d.RuntimeType == PickupType.Weapon);
                        // With a dropped weapon, the new one takes the slot that held it: slot 1
                        // if slot 1's runtime id matches, otherwise slot 0. With no drop, it takes
                        // slot 0 if that is empty, else slot 1. For example, slot 0 filled, slot 1
                        // empty and nothing dropped gives slot 1.
                        var slot = dropped != null ? inventory.GetWeapon(1)?.WeaponModel.RuntimeId == dropped.RuntimeId ? 1 : 0
                            : inventory.GetWeapon(0) == null ? 0 : 1;
                        // The new weapon is active only if it lands in the slot that was active,
                        // so replacing the weapon in hand keeps the new one in hand.
                        var active = slot == _unitController.ActiveWeaponSlot;
                        // UnsetWeapon disposes the old controller and clears its aim before the
                        // new weapon is built.
                        _unitController.UnsetWeapon(slot);
                        var weapon = _weaponFactory.GetWeapon(item.DesignId, item.RuntimeId, ((WeaponModel) item).ChargedAmmo, _unitController);
                        // Each new weapon gets its own AimController, using that weapon's delay
                        // before shooting.
                        _unitController.SetWeapon(slot, weapon, new AimController(_unitController.Target, _unitController.TargetManager, weapon.WeaponModel.DelayBeforeShoot), active);
                        break;
                    case PickupType.Ammo:
                        inventory.PutAmmo(item.DesignId, ((AmmoModel) item).Count);
                        break;
                    case PickupType.Kit:
                        var kitType = ((KitModel) item).Type;
                        // Medical kits are looked up among the medical kit designs; every other
                        // kit type among the steam kit designs.
                        inventory.GetKitSlot(kitType).Put(kitType == KitType.Medical
                            ? new Kit(item.RuntimeId, _designSnapshot.MedicalKits.Find(k => k.Id == item.DesignId))
                            : new Kit(item.RuntimeId, _designSnapshot.SteamKits.Find(k => k.Id == item.DesignId)));
                        break;
                    case PickupType.Accessory:
                        inventory.Accessories.Put(new Grenade(item.DesignId, item.RuntimeId));
                        break;
                    case PickupType.Resource:
                        var material = _designSnapshot.Materials.Find(m => m.Id == item.DesignId);
                        // When no material design matches, the asset name falls back to null and
                        // the rarity to 0.
                        inventory.Resources.Add(new Resource(((MaterialModel) item).Type, item.RuntimeId, item.DesignId, material?.AssetName, material?.Rarity ?? 0));
                        break;
                    case PickupType.Backpack:
                        // A picked-up backpack replaces the current one outright.
                        inventory.Backpack.Value = Inventory.Backpack.FromDesign(_designSnapshot, item.DesignId);
                        break;
                }
            }
        }

        private bool IsBackpackFull()
        {
            if (_unitController == null)
            {
                return false;
            }

            var backpack = _unitController.Inventory.Backpack.Value;
            // Having no backpack counts as not full. Otherwise the backpack is full once the
            // resource count reaches its slot count, for example 4 resources in 4 slots.
            return backpack != null && _unitController.Inventory.Resources.Count >= backpack.Slots;
        }
    }
}
