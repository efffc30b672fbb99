/*
 * Character modifier whose Type is always SoftCurrencyProgression; TypeString yields that name
 * alone.
 */
using System.ComponentModel.DataAnnotations;
using Design.Model.Enums;

namespace Design.Model.Entity.Modifiers.Character
{
    public class SoftCurrencyProgressionModifier : CharacterModifier
    {
        public override CharacterAttributeType Type => CharacterAttributeType.SoftCurrencyProgression;
    }
}
