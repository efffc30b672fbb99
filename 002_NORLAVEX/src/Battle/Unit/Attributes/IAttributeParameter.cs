/*
 * Float parameter whose Value is read-only, while its base value and its modifiers are changed
 * only through the methods below.
 */
namespace NORLAVEX.Battle.Unit.Attributes
{
    public interface IAttributeParameter
    {
        float Value { get; }

        void SetBaseValue(float value);

        void AddModifier(IAttributeModifier modifier);

        void RemoveModifier(IAttributeModifier modifier);
    }
}
