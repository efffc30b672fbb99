/*
 * Character modifier whose Type is always HardCurrencyProgression; TypeString yields that name
 * alone.
 */
using System.ComponentModel.DataAnnotations.Schema;
using Design.Model.Enums;

namespace Design.Model.Entity.Modifiers.Character
{
    public class HardCurrencyProgressionModifier : CharacterModifier
    {
        public override CharacterAttributeType Type => CharacterAttributeType.HardCurrencyProgression;
    }
}
