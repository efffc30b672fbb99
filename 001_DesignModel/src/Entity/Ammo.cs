/*
 * Localized, tiered entity with three stack counts: loot stack, initial stack and inventory limit.
 */
using Design.Model.Api;
using Design.Model.Base;

namespace Design.Model.Entity
{
    public class Ammo : LocalizedEntity, IEntityTier
    {
        public int ValueTier { get; set; }
        public int LootStack { get; set; }
        public int InitialStack { get; set; }
        public int InventoryLimit { get; set; }
    }
}
