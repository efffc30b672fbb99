/*
 * Character attribute whose only addition is a fixed Type of HealthRegenSpeed.
 */
using Design.Model.Enums;

namespace Design.Model.Entity.Attributes.Character
{
    public class HealthRegenSpeedAttribute : CharacterAttribute
    {
        public override CharacterAttributeType Type => CharacterAttributeType.HealthRegenSpeed;
    }
}
