/*
 * A localized material with a type, value tier, rarity, stack limit, conversion price, general and
 * premium combine prices with amounts, blueprint ingredients and recipe links; the constructor
 * creates all three prices and all three lists.
 */
using System.Collections.Generic;
using Design.Model.Base;
using Design.Model.Complex;
using Design.Model.Api;

namespace Design.Model.Entity
{
    public class Material : LocalizedEntity, IEntityTier
    {
        #region Properties

        public MaterialType Type { get; set; }
        public int? TypeId { get; set; }

        public int ValueTier { get; set; }
        public int Rarity { get; set; }
        public int StackLimit { get; set; }

        public Price ConvertPrice { get; set; }

        /// <summary>
        /// Each combine mode pairs its own price with its own count.
        /// </summary>
        public Price GeneralCombinePrice { get; set; }
        public int GeneralCombineAmount { get; set; }

        public Price PremiumCombinePrice { get; set; }
        public int PremiumCombineAmount { get; set; }

        public List<Ingredient> Ingredients { get; set; }

        /// <summary>
        /// Both lists hold MaterialRecipe rows, each linking a result material to a required
        /// material with an amount.
        /// </summary>
        public List<MaterialRecipe> RequiredMaterials { get; set; }
        public List<MaterialRecipe> ResultMaterials { get; set; }

        #endregion

        #region ctor

        public Material()
        {
            ConvertPrice = new Price();
            GeneralCombinePrice = new Price();
            PremiumCombinePrice = new Price();

            Ingredients = new List<Ingredient>();
            RequiredMaterials = new List<MaterialRecipe>();
            ResultMaterials = new List<MaterialRecipe>();
        }

        #endregion
    }
}
