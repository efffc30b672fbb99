/*
 * Extends the progress bar with a sub-progress fill and a negative fill, both sized by the base
 * Result width math.
 */
using NORLAVEX.Core.Extensions;
using UnityEngine;
using UnityEngine.UI;

namespace NORLAVEX.Core.Ui
{
    public class SubProgressBar : ProgressBar
    {
        [SerializeField] private Image _subProgressBar;
        [SerializeField] private Image _negativeProgressBar;

        public void SetSubProgressValue(float value)
        {
            Value = value;
            _subProgressBar.rectTransform.SetWidth(Result(value));
        }

        public void SetNegativeProgressValue(float value)
        {
            // The negative image spans the current Value, while the main fill shrinks to Value
            // minus the amount, floored at the 1% minimum.
            _negativeProgressBar.rectTransform.SetWidth(Result(Value));
            ProgressBarImage.rectTransform.SetWidth(Result(Value - value));
        }
    }
}
