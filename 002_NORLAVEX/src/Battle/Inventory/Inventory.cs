/*
 * Holds one player's battle inventory: two weapon slots, ammo slots keyed by design id, booster
 * slots, medical and steam kit slots, accessories, a backpack and collected resources. The
 * constructor creates every container empty, and nothing here adds entries to the ammo or booster
 * dictionaries, so callers must fill them before ammo or boosters can be used. Ammo moves only
 * through GetAmmo and PutAmmo, which find the slot by design id and then raise
 * InventoryChangedEvent. The other containers are changed directly through their properties, and
 * this class raises no inventory event for those changes.
 */
using System;
using System.Collections.Generic;
using NORLAVEX.Attributes;
using NORLAVEX.Battle.Accessories;
using NORLAVEX.Battle.Inventory.Slots;
using NORLAVEX.Battle.Weapon;
using NORLAVEX.Lobby.Boosters;
using UniRx;
using UnityEngine;

namespace NORLAVEX.Battle.Inventory
{
    public class Inventory : IInventory
    {
        private readonly IList<IBooster> _armors;

        /// <summary>
        /// kitStackLimit is shared by both kit slots, and accessoryStackLimit applies only to the
        /// accessories slot.
        /// </summary>
        public Inventory(int kitStackLimit, int accessoryStackLimit)
        {
            WeaponSlot1 = new NonStackableSlot<IWeaponController>();
            WeaponSlot2 = new NonStackableSlot<IWeaponController>();
            AmmoSlots = new Dictionary<int, IAmmoSlot>();
            BoosterSlots = new Dictionary<int, BoosterSlot>();
            MedicalKitsSlot = new StackableSlot<Kit>(kitStackLimit);
            SteamKitsSlot = new StackableSlot<Kit>(kitStackLimit);
            Backpack = new ReactiveProperty<NORLAVEX.Battle.Inventory.Backpack>();
            Resources = new ReactiveCollection<Resource>();
            Accessories = new StackableSlot<IAccessory>(accessoryStackLimit);

            _armors = new List<IBooster>(2);
        }

        /// <summary>
        /// Raised with this inventory after each ammo take or put that finds a slot, even when no
        /// rounds actually moved.
        /// </summary>
        public event Action<IInventory> InventoryChangedEvent;

        public INonStackableSlot<IWeaponController> WeaponSlot1 { get; }
        public INonStackableSlot<IWeaponController> WeaponSlot2 { get; }
        public Dictionary<int, IAmmoSlot> AmmoSlots { get; }
        public Dictionary<int, BoosterSlot> BoosterSlots { get; }

        /// <summary>
        /// Lazily yields the item of each non-empty booster slot in dictionary order, so changing
        /// BoosterSlots while enumerating throws.
        /// </summary>
        public IEnumerable<Design.Model.Unity.Api.IBooster> Boosters
        {
            get
            {
                foreach (var boosterSlot in BoosterSlots)
                {
                    if (boosterSlot.Value.IsEmpty)
                    {
                        continue;
                    }
                    
                    yield return boosterSlot.Value.Peek();
                }
            }
        }

        public int GetAmmoCount(int designId)
        {
            if (!AmmoSlots.TryGetValue(designId, out var ammoSlot))
            {
                return 0;
            }
            
            return ammoSlot.Count.Value;
        }

        /// <summary>
        /// Returns how many rounds were actually taken, never more than the slot holds: with 30
        /// held and 50 wanted it returns 30. An unknown design id returns 0 and raises no event.
        /// </summary>
        public int GetAmmo(int designId, int desiredCount)
        {
            if (!AmmoSlots.TryGetValue(designId, out var ammoSlot))
            {
                return 0;
            }
            
            var ammoCount = ammoSlot.Get(desiredCount);
            InventoryChangedEvent?.Invoke(this);
            return ammoCount;
        }

        /// <summary>
        /// The slot clamps the total to its stack limit, so rounds above it are discarded.
        /// </summary>
        public void PutAmmo(int designId, int count)
        {
            if (!AmmoSlots.TryGetValue(designId, out var ammoSlot))
            {
                Debug.LogError($"ammo slot not found: {designId}");
                return;
            }

            ammoSlot.Put(count);
            InventoryChangedEvent?.Invoke(this);
        }

        public IWeaponController GetWeapon(int slot)
        {
            // 0 selects the first slot, and any other value, not only 1, selects the second.
            var weaponSlot = slot == 0 ? WeaponSlot1 : WeaponSlot2;
            return !weaponSlot.IsEmpty ? weaponSlot.Peek() : null;
        }

        /// <summary>
        /// Slot one is checked first, so it wins if both weapons share the id. CheckRuntimeId
        /// treats a null weapon as no match.
        /// </summary>
        public IWeaponController GetWeaponByRuntimeId(int runtimeId)
        {
            if (CheckRuntimeId(WeaponSlot1.Peek(), runtimeId))
            {
                return WeaponSlot1.Peek();
            }

            if (CheckRuntimeId(WeaponSlot2.Peek(), runtimeId))
            {
                return WeaponSlot2.Peek();
            }

            return null;
        }
        
        public IStackableSlot<Kit> GetKitSlot(Torderia.Messaging.Protocol.Dto.Enums.KitType kitType)
        {
            switch (kitType)
            {
                case Torderia.Messaging.Protocol.Dto.Enums.KitType.Medical: return MedicalKitsSlot;
                case Torderia.Messaging.Protocol.Dto.Enums.KitType.Steam: return SteamKitsSlot;
                // Only medical and steam kits have slots, and any other kit type throws.
                default: throw new ArgumentOutOfRangeException(nameof(kitType), kitType, null);
            }
        }

        public KitInfo ActiveKit { get; set; }
        public IStackableSlot<Kit> MedicalKitsSlot { get; }
        public IStackableSlot<Kit> SteamKitsSlot { get; }
        public IStackableSlot<IAccessory> Accessories { get; }
        public IReactiveProperty<Backpack> Backpack { get; }
        public IReactiveCollection<Resource> Resources { get; }
        
        private bool CheckRuntimeId(IWeaponController weaponController, int runtimeId)
        {
            if (weaponController == null)
            {
                return false;
            }

            if (weaponController.WeaponModel.RuntimeId != runtimeId)
            {
                return false;
            }

            return true;
        }
    }
}
