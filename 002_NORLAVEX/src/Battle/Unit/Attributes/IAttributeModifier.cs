/*
 * Modifier contract: a float Value plus a method that computes a modifier from a base value.
 */
namespace NORLAVEX.Battle.Unit.Attributes
{
    public interface IAttributeModifier
    {
        float Value { get; }

        float GetModifier(float @base);
    }
}
