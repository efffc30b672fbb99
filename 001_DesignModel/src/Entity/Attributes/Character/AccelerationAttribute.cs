/*
 * Character attribute whose only addition is a fixed Type of Acceleration.
 */
using Design.Model.Enums;

namespace Design.Model.Entity.Attributes.Character
{
    public class AccelerationAttribute : CharacterAttribute
    {
        public override CharacterAttributeType Type => CharacterAttributeType.Acceleration;
    }
}
