/*
 * Character modifier whose Type is always HealthRegen, so its TypeString is just "HealthRegen".
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Design.Model.Enums;

namespace Design.Model.Entity.Modifiers.Character
{
    public class HealthRegenModifier : CharacterModifier
    {
        public override CharacterAttributeType Type => CharacterAttributeType.HealthRegen;
    }
}
