/*
 * Localized, tiered crafting recipe: three prices, a craft time, an ingredient list, a minimum
 * player level and an optional outfit level link.
 */
using System;
using System.Collections.Generic;
using Design.Model.Api;
using Design.Model.Base;
using Design.Model.Complex;

namespace Design.Model.Entity
{
    public class Blueprint : LocalizedEntity, IEntityTier
    {
        /// <summary>
        /// Prices and the ingredient list start as new objects, so a fresh blueprint can be filled
        /// in without null checks.
        /// </summary>
        public Blueprint()
        {
            GeneralCraftPrice = new Price();
            InstantCraftPrice = new Price();
            ForceCraftPrice = new Price();
            Ingredients = new List<Ingredient>();
        }

        public OutfitLevel OutfitLevel { get; set; }
        public int? OutfitLevelId { get; set; }
        public int ValueTier { get; set; }


        public int MinPlayerLevel { get; set; }
        public Price GeneralCraftPrice { get; set; }
        public Price InstantCraftPrice { get; set; }
        public Price ForceCraftPrice { get; set; }
        public TimeSpan CraftTime { get; set; }
        public List<Ingredient> Ingredients { get; set; }
    }
}
