/*
 * Stores the field-of-view zoom range and moves a target value inside it in tenth-of-range steps.
 * Initialize must run first to center the target.
 */
using System;

namespace NORLAVEX.Core.Camera.Settings
{
    [Serializable]
    public class ZoomSettings
    {
        public bool Enabled;
        public float Min;
        public float Max;
        public float Speed;
        
        /// <summary>
        /// With Min 40 and Max 60 the step is 2, so five Increase calls move the target from 50 to
        /// 60.
        /// </summary>
        private float Increment => (Max - Min) / 10f;

        public float Target { get; private set; }
        
        public void Initialize()
        {
            // Centers the target, for example 50 for a range of 40 to 60.
            Target = (Max + Min) / 2f;
        }

        public void Increase()
        {
            Target += Increment;

            if (Target > Max)
            {
                Target = Max;
            }
        }

        public void Decrease()
        {
            Target -= Increment;

            if (Target < Min)
            {
                Target = Min;
            }
        }
    }
}
