/*
 * Quest target of type GetMaterial, linked to a MaterialType through a nullable MaterialTypeId.
 */
using Design.Model.Enums;

namespace Design.Model.Entity.Quest
{
    public class StandardQuestGetMaterialTarget : StandardQuestTarget
    {
        public override StandardQuestTargetType Type => StandardQuestTargetType.GetMaterial;

        public MaterialType MaterialType { get; set; }

        public int? MaterialTypeId { get; set; }
    }
}
