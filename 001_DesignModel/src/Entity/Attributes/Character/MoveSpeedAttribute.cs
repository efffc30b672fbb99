/*
 * Character attribute whose only addition is a fixed Type of MoveSpeed.
 */
using Design.Model.Enums;

namespace Design.Model.Entity.Attributes.Character
{
    public class MoveSpeedAttribute : CharacterAttribute
    {
        public override CharacterAttributeType Type => CharacterAttributeType.MoveSpeed;
    }
}
