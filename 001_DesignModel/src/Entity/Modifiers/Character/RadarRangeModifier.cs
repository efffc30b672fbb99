/*
 * Character modifier whose Type is always RadarRange, so its TypeString is just "RadarRange".
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Design.Model.Enums;

namespace Design.Model.Entity.Modifiers.Character
{
    public class RadarRangeModifier : CharacterModifier
    {
        public override CharacterAttributeType Type => CharacterAttributeType.RadarRange;
    }
}
