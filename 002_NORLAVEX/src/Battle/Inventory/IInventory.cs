using System;
using System.Collections.Generic;
using NORLAVEX.Attributes;
using NORLAVEX.Battle.Accessories;
using NORLAVEX.Battle.Inventory.Slots;
using NORLAVEX.Battle.Weapon;
using UniRx;

namespace NORLAVEX.Battle.Inventory
{
    /// <summary>
    /// A fighter's match inventory: two weapon slots, ammo by ammo design id, booster slots by slot
    /// design id, medical and steam kits, accessories, backpack and resources.
    /// </summary>
    public interface IInventory
    {
        event Action<IInventory> InventoryChangedEvent;

        INonStackableSlot<IWeaponController> WeaponSlot1 { get; }

        INonStackableSlot<IWeaponController> WeaponSlot2 { get; }

        Dictionary<int, IAmmoSlot> AmmoSlots { get; }

        Dictionary<int, BoosterSlot> BoosterSlots { get; }

        IEnumerable<Design.Model.Unity.Api.IBooster> Boosters { get; }

        KitInfo ActiveKit { get; set; }

        IStackableSlot<Kit> MedicalKitsSlot { get; }

        IStackableSlot<Kit> SteamKitsSlot { get; }

        IStackableSlot<IAccessory> Accessories { get; }

        IReactiveProperty<Backpack> Backpack { get; }

        IReactiveCollection<Resource> Resources { get; }

        int GetAmmoCount(int designId);

        int GetAmmo(int designId, int desiredCount);

        void PutAmmo(int designId, int count);

        IWeaponController GetWeapon(int slot);

        IWeaponController GetWeaponByRuntimeId(int runtimeId);

        IStackableSlot<Kit> GetKitSlot(Torderia.Messaging.Protocol.Dto.Enums.KitType kitType);
    }
}
