/*
 * Builds a fresh battle inventory from the design snapshot, taking the kit and accessory stack
 * limits from the battle rules. Each design ammo gets an ammo slot keyed by its id and capped at
 * its inventory limit. Each design booster slot gets a booster slot keyed by its id.
 */
using System.Linq;
using NORLAVEX.Battle.Inventory;
using NORLAVEX.Battle.Inventory.Slots;
using NORLAVEX.DesignModel;
using NORLAVEX.Lobby.Boosters;
using Zenject;

namespace NORLAVEX.Factory
{
    public class InventoryFactory:IInventoryFactory
    {
        [Inject] private readonly IDesignSnapshot _designModel;
        
        public IInventory Create()
        {
            var inventory = new Inventory(_designModel.BattleRulesSettings.KitStackLimit, _designModel.BattleRulesSettings.AccessoryStackLimit);

            foreach (var designAmmo in _designModel.Ammos)
            {
                var ammoModel = new Ammo(designAmmo);
                var ammoSlot = new AmmoSlot(ammoModel, designAmmo.InventoryLimit);
                inventory.AmmoSlots.Add(designAmmo.Id, ammoSlot);
            }
            foreach (var boosterSlot in _designModel.BoosterSlots)
            {
                var firstBoosterSlotType = boosterSlot.BoosterSlotTypes.FirstOrDefault();
                // The slot takes the booster type of the first allowed slot type, or 0 when that
                // list is empty.
                var booster = new BoosterSlot(firstBoosterSlotType == null ? 0 : firstBoosterSlotType.BoosterType.GetBoosterType());
                inventory.BoosterSlots.Add(boosterSlot.Id, booster);
            }
            return inventory;
        }
    }
}
