/*
 * Character attribute whose only addition is a fixed Type of RatingProgression.
 */
using Design.Model.Enums;

namespace Design.Model.Entity.Attributes.Character
{
    public class RatingProgressionAttribute : CharacterAttribute
    {
        public override CharacterAttributeType Type => CharacterAttributeType.RatingProgression;
    }
}
