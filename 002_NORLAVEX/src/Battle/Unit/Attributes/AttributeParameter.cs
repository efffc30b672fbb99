using System.Collections.Generic;

namespace NORLAVEX.Battle.Unit.Attributes
{
    /// <summary>
    /// A base value plus the contributions of the modifiers stacked on it; Value is recomputed on
    /// every change of the base or of the modifier list.
    /// </summary>
    public class AttributeParameter : IAttributeParameter
    {
        private readonly List<IAttributeModifier> _modifiers = new List<IAttributeModifier>();
        private float _baseValue;

        public AttributeParameter(float baseValue)
        {
            _baseValue = baseValue;
        }

        /// <summary>
        /// Read each time, so a modifier whose Value changes in place is followed at once.
        /// </summary>
        public float Value
        {
            get
            {
                var value = _baseValue;
                for (var i = 0; i < _modifiers.Count; i++)
                {
                    value += _modifiers[i].GetModifier(_baseValue);
                }

                return value;
            }
        }

        public void SetBaseValue(float value)
        {
            _baseValue = value;
        }

        public void AddModifier(IAttributeModifier modifier)
        {
            _modifiers.Add(modifier);
        }

        public void RemoveModifier(IAttributeModifier modifier)
        {
            _modifiers.Remove(modifier);
        }
    }
}
