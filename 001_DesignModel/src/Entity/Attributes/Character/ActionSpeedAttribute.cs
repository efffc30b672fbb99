/*
 * Character attribute whose only addition is a fixed Type of ActionSpeed.
 */
using Design.Model.Enums;

namespace Design.Model.Entity.Attributes.Character
{
    public class ActionSpeedAttribute : CharacterAttribute
    {
        public override CharacterAttributeType Type => CharacterAttributeType.ActionSpeed;
    }
}
