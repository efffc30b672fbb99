/*
 * Character attribute whose only addition is a fixed Type of HideTime.
 */
using Design.Model.Enums;

namespace Design.Model.Entity.Attributes.Character
{
    public class HideTimeAttribute : CharacterAttribute
    {
        public override CharacterAttributeType Type => CharacterAttributeType.HideTime;
    }
}
