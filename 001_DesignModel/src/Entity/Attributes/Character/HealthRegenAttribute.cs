/*
 * Character attribute whose only addition is a fixed Type of HealthRegen.
 */
using Design.Model.Enums;

namespace Design.Model.Entity.Attributes.Character
{
    public class HealthRegenAttribute : CharacterAttribute
    {
        public override CharacterAttributeType Type => CharacterAttributeType.HealthRegen;
    }
}
