/*
 * Character attribute whose only addition is a fixed Type of HideDistance.
 */
using Design.Model.Enums;

namespace Design.Model.Entity.Attributes.Character
{
    public class HideDistanceAttribute : CharacterAttribute
    {
        public override CharacterAttributeType Type => CharacterAttributeType.HideDistance;
    }
}
