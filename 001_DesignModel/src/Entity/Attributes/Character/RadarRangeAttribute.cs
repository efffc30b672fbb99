/*
 * Character attribute whose only addition is a fixed Type of RadarRange.
 */
using Design.Model.Enums;

namespace Design.Model.Entity.Attributes.Character
{
    public class RadarRangeAttribute : CharacterAttribute
    {
        public override CharacterAttributeType Type => CharacterAttributeType.RadarRange;
    }
}
