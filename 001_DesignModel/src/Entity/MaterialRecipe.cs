/*
 * One recipe line: a required amount of an optional required material, for a result material tied
 * by required id.
 */
using System;
using Design.Model.Base;

namespace Design.Model.Entity
{
    public class MaterialRecipe : DesignEntity
    {
        #region Properties

        public Material ResultMaterial { get; set; }
        public int ResultMaterialId { get; set; }

        public Material RequiredMaterial { get; set; }
        public Int32? RequiredMaterialId { get; set; }

        public Int32 Amount { get; set; }

        #endregion
    }
}
