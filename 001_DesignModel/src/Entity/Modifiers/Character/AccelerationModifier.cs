/*
 * Character modifier whose Type is always Acceleration, so its TypeString is just "Acceleration".
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Design.Model.Enums;

namespace Design.Model.Entity.Modifiers.Character
{
    public class AccelerationModifier : CharacterModifier
    {
        public override CharacterAttributeType Type => CharacterAttributeType.Acceleration;
    }
}
