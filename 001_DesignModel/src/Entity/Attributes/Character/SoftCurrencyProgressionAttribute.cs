/*
 * Character attribute whose only addition is a fixed Type of SoftCurrencyProgression.
 */
using Design.Model.Enums;

namespace Design.Model.Entity.Attributes.Character
{
    public class SoftCurrencyProgressionAttribute : CharacterAttribute
    {
        public override CharacterAttributeType Type => CharacterAttributeType.SoftCurrencyProgression;
    }
}
