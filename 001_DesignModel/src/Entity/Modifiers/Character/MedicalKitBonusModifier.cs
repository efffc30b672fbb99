/*
 * Character modifier whose Type is always MedicalKitBonus; TypeString yields that name alone.
 */
using System.ComponentModel.DataAnnotations.Schema;
using Design.Model.Enums;

namespace Design.Model.Entity.Modifiers.Character
{
    public class MedicalKitBonusModifier : CharacterModifier
    {
        public override CharacterAttributeType Type => CharacterAttributeType.MedicalKitBonus;
    }
}
