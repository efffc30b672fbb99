/*
 * Character modifier whose Type is always HideTime, so its TypeString is just "HideTime".
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Design.Model.Enums;

namespace Design.Model.Entity.Modifiers.Character
{
    public class HideTimeModifier : CharacterModifier
    {
        public override CharacterAttributeType Type => CharacterAttributeType.HideTime;
    }
}
