/*
 * Character attribute whose only addition is a fixed Type of Health.
 */
using Design.Model.Enums;

namespace Design.Model.Entity.Attributes.Character
{
    public class HealthAttribute : CharacterAttribute
    {
        public override CharacterAttributeType Type => CharacterAttributeType.Health;
    }
}
