/*
 * Character attribute whose only addition is a fixed Type of XpProgression.
 */
using Design.Model.Enums;

namespace Design.Model.Entity.Attributes.Character
{
    public class XpProgressionAttribute : CharacterAttribute
    {
        public override CharacterAttributeType Type => CharacterAttributeType.XpProgression;
    }
}
