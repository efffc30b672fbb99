/*
 * Character modifier whose Type is always DetectDistance, so its TypeString is just
 * "DetectDistance".
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Design.Model.Enums;

namespace Design.Model.Entity.Modifiers.Character
{
    public class DetectDistanceModifier : CharacterModifier
    {
        public override CharacterAttributeType Type => CharacterAttributeType.DetectDistance;
    }
}
