/*
 * A loot value tier with a chance and loot tier items, each giving an item type, a maximum amount
 * and a single item chance; Items starts empty.
 */
using System.Collections.Generic;
using Design.Model.Base;
using Design.Model.Api;

namespace Design.Model.Entity
{
    // ReSharper disable once ClassNeverInstantiated.Global
    public class LootTier : DesignEntity, IEntityTier
    {
        #region Properties

        public int ValueTier { get; set; }

        public float Chance { get; set; }

        public List<LootTierItem> Items { get; set; }

        #endregion

        #region ctor

        public LootTier()
        {
            Items = new List<LootTierItem>();
        }

        #endregion
    }
}
