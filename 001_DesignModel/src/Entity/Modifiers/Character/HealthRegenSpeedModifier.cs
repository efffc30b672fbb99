/*
 * Character modifier whose Type is always HealthRegenSpeed, so its TypeString is just
 * "HealthRegenSpeed".
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Design.Model.Enums;

namespace Design.Model.Entity.Modifiers.Character
{
    public class HealthRegenSpeedModifier : CharacterModifier
    {
        public override CharacterAttributeType Type => CharacterAttributeType.HealthRegenSpeed;
    }
}
