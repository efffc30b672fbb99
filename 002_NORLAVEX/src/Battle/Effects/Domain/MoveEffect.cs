/*
 * A movement effect holding a float Value and a RelativeModifier built from it, and UpdateValue
 * changes both together so they stay equal.
 */
using NORLAVEX.Battle.Unit.Attributes;

namespace NORLAVEX.Battle.Effects.Domain
{
    public sealed class MoveEffect : Effect
    {
        public float Value { get; private set; }
        public RelativeModifier Modifier { get; private set; }
        
        public MoveEffect(float modifier)
        {
            Value = modifier;
            Modifier = new RelativeModifier(modifier);
        }

        /// <summary>
        /// Builds a separate RelativeModifier from the source's modifier value, so the copy and the
        /// source never share one modifier object.
        /// </summary>
        public MoveEffect(MoveEffect effect)
        {
            Value = effect.Modifier.Value;
            Modifier = new RelativeModifier(Value);
        }

        public void UpdateValue(float modifier)
        {
            Value = modifier;
            Modifier.Value = modifier;
        }
    }
}
