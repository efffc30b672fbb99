/*
 * Draws a value as a fill whose width is the value's share of the maximum, multiplied by the bar's
 * own width measured in Awake, with an optional rounded-up text plus suffix. SetValue caps the
 * value at the maximum, writes the label and resizes the fill. Result holds the width math shared
 * with subclasses.
 */
using JetBrains.Annotations;
using NORLAVEX.Core.Extensions;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace NORLAVEX.Core.Ui
{
    public class ProgressBar : MonoBehaviour
    {
        private const float MinProgressValue = 0.01f;
        
        [SerializeField, UsedImplicitly] private Image _progressBar;
        [SerializeField, UsedImplicitly] private TextMeshProUGUI _valueText;

        private float _maxValue = float.MaxValue;

        private float _percent;
        private float _width;
        
        public float Value { get; set; }
        public string Suffix { get; set; }

        public float MaxValue => _maxValue;

        protected Image ProgressBarImage => _progressBar;

        public void Awake()
        {
            _width = (transform as RectTransform).GetWidth();
            // Awake overwrites the initial float.MaxValue with 100, so SetMaxLimitValue only takes
            // effect when called after Awake.
            _maxValue = 100f;
        }

        public void SetMaxLimitValue(float maxValue)
        {
            _maxValue = maxValue;
        }

        public virtual void SetValue(float value)
        {
            Value = value;
            if (Value > MaxValue)
            {
                Value = MaxValue;
            }

            if (_valueText != null)
            {
                _valueText.text = $"{Mathf.CeilToInt(Value)}{Suffix}";
            }

            _progressBar.rectTransform.SetWidth(Result(Value));
        }

        protected float Result(float value)
        {
            _percent = value / _maxValue;
            // Example: value 0 with max 100 gives 0, which is raised to 0.01, so a 200-wide bar
            // still shows 2 units. Negative values are raised the same way.
            _percent = _percent < MinProgressValue ? MinProgressValue : _percent;

            return _percent * _width;
        }
    }
}
