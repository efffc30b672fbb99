/*
 * Character modifier whose Type is always Health, so its TypeString is just "Health".
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Design.Model.Enums;

namespace Design.Model.Entity.Modifiers.Character
{
    public class HealthModifier : CharacterModifier
    {
        public override CharacterAttributeType Type => CharacterAttributeType.Health;
    }
}
