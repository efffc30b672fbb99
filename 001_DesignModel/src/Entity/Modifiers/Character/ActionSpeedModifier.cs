/*
 * Character modifier whose Type is always ActionSpeed, so its TypeString is just "ActionSpeed".
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Design.Model.Enums;

namespace Design.Model.Entity.Modifiers.Character
{
    public class ActionSpeedModifier : CharacterModifier
    {
        public override CharacterAttributeType Type => CharacterAttributeType.ActionSpeed;
    }
}
