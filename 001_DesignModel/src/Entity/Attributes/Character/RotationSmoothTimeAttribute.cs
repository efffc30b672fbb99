/*
 * Character attribute whose only addition is a fixed Type of RotationSmoothTime.
 */
using Design.Model.Enums;

namespace Design.Model.Entity.Attributes.Character
{
    public class RotationSmoothTimeAttribute : CharacterAttribute
    {
        public override CharacterAttributeType Type => CharacterAttributeType.RotationSmoothTime;
    }
}
