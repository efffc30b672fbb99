/*
 * Integer stepper for a booster quantity, kept between 1 and 99, that writes each new value to its
 * label.
 */
using JetBrains.Annotations;
using NORLAVEX.Core.Ui;
using TMPro;
using UnityEngine;

namespace NORLAVEX.Lobby.Screens.Workshop.Boosters
{
    public class BoosterQuantityStepper : Stepper<int>
    {
        private const int MinQuantity = 1;
        private const int MaxQuantity = 99;

        [SerializeField] [UsedImplicitly] private TMP_Text _valueLabel;

        protected override void StartEvent()
        {
            base.StartEvent();
            Value = MinQuantity;
        }

        protected override int GetNextValue()
        {
            // At 99 the next value stays 99, and at 1 the previous value stays 1.
            return Mathf.Clamp(Value + 1, MinQuantity, MaxQuantity);
        }

        protected override int GetPrevValue()
        {
            return Mathf.Clamp(Value - 1, MinQuantity, MaxQuantity);
        }

        protected override bool ValidateValue(ref int value)
        {
            // Any set value is accepted after clamping, so 0 becomes 1 and 150 becomes 99.
            value = Mathf.Clamp(value, MinQuantity, MaxQuantity);

            return true;
        }

        protected override void OnValueChanged(int value)
        {
            base.OnValueChanged(value);
            _valueLabel.text = value.ToString();
        }
    }
}
