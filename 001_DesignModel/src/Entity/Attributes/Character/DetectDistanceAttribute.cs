/*
 * Character attribute whose only addition is a fixed Type of DetectDistance.
 */
using Design.Model.Enums;

namespace Design.Model.Entity.Attributes.Character
{
    public class DetectDistanceAttribute : CharacterAttribute
    {
        public override CharacterAttributeType Type => CharacterAttributeType.DetectDistance;
    }
}
