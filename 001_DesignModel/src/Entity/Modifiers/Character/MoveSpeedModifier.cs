/*
 * Character modifier whose Type is always MoveSpeed, so its TypeString is just "MoveSpeed".
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Design.Model.Enums;

namespace Design.Model.Entity.Modifiers.Character
{
    public class MoveSpeedModifier : CharacterModifier
    {
        public override CharacterAttributeType Type => CharacterAttributeType.MoveSpeed;
    }
}
