/*
 * Resistance counterpart of the MoveSpeed modifier; its TypeString comes out as
 * "MoveSpeedResistance".
 */
using System.ComponentModel.DataAnnotations.Schema;
using Design.Model.Enums;

namespace Design.Model.Entity.Modifiers.Character
{
    public class MoveSpeedModifierResistance : CharacterModifierResistance
    {
        public override CharacterAttributeType Type => CharacterAttributeType.MoveSpeed;
    }
}
