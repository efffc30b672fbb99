/*
 * One item type within a loot tier, with its maximum amount and single item chance, tied to the
 * tier by required id.
 */
using Design.Model.Base;
using Design.Model.Enums;

namespace Design.Model.Entity
{
    public class LootTierItem : DbEntity
    {
        #region Properties

        public int LootTierId { get; set; }
        public LootTier LootTier { get; set; }

        public LootTierItemType ItemType { get; set; }

        public int MaxAmount { get; set; }

        public float SingleItemChance { get; set; }

        #endregion
    }
}
