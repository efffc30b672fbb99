/*
 * Character attribute whose only addition is a fixed Type of HardCurrencyProgression.
 */
using Design.Model.Enums;

namespace Design.Model.Entity.Attributes.Character
{
    public class HardCurrencyProgressionAttribute : CharacterAttribute
    {
        public override CharacterAttributeType Type => CharacterAttributeType.HardCurrencyProgression;
    }
}
