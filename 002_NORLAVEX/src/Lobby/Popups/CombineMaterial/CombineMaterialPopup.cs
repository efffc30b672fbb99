/*
 * Adds a required-materials list to the base material popup: whatever list the base builds as the
 * recipe's required materials is also handed to that view, then returned unchanged.
 */
using System.Collections.Generic;
using NORLAVEX.Lobby.Screens.Workshop.Materials;

namespace NORLAVEX.Lobby.Popups.CombineMaterial
{
    /// <summary>
    /// Makes a material from lower materials, listing the ones its recipe takes.
    /// </summary>
    public class CombineMaterialPopup : CreateMaterialPopup
    {
        private RequiredMaterialsList _requiredMaterials;

        public override void BindComponents()
        {
            base.BindComponents();
            BindComponent("RequiredMaterials", out _requiredMaterials);
        }

        protected override List<MaterialItemModel> InitRequiredMaterials()
        {
            var materials = base.InitRequiredMaterials();
            // The field is set only in BindComponents, so that must run before this.
            _requiredMaterials.Init(materials);
            return materials;
        }
    }
}
