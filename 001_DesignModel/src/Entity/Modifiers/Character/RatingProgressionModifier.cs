/*
 * Character modifier whose Type is always RatingProgression; TypeString yields that name.
 */
using System.ComponentModel.DataAnnotations;
using Design.Model.Enums;

namespace Design.Model.Entity.Modifiers.Character
{
    public class RatingProgressionModifier : CharacterModifier
    {
        public override CharacterAttributeType Type => CharacterAttributeType.RatingProgression;
    }
}
