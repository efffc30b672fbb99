/*
 * Character attribute whose only addition is a fixed Type of MedicalKitBonus.
 */
using Design.Model.Enums;

namespace Design.Model.Entity.Attributes.Character
{
    public class MedicalKitBonusAttribute : CharacterAttribute
    {
        public override CharacterAttributeType Type => CharacterAttributeType.MedicalKitBonus;
    }
}
