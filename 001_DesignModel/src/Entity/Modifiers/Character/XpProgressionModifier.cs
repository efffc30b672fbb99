/*
 * Character modifier whose Type is always XpProgression, so its TypeString is just
 * "XpProgression".
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Design.Model.Enums;

namespace Design.Model.Entity.Modifiers.Character
{
    public class XpProgressionModifier : CharacterModifier
    {
        public override CharacterAttributeType Type => CharacterAttributeType.XpProgression;
    }
}
