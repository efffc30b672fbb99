namespace NORLAVEX.Battle.Unit.Attributes
{
    /// <summary>
    /// Multiplies the base: a Value of 0.7 leaves 70% of it, so the contribution is base * (Value - 1).
    /// Value is settable so effects can retune an applied modifier in place.
    /// </summary>
    public class RelativeModifier : IAttributeModifier
    {
        public RelativeModifier(float value)
        {
            Value = value;
        }

        public float Value { get; set; }

        public float GetModifier(float @base)
        {
            return @base * (Value - 1f);
        }
    }
}
