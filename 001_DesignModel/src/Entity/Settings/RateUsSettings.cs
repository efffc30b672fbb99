/*
 * Rate-us settings holding a list of steps, which the constructor initialises as empty.
 */
using System.Collections.Generic;

namespace Design.Model.Entity.Settings
{
    public class RateUsSettings : SettingObject
    {
        public RateUsSettings()
        {
            Steps = new List<RateUsStep>();
        }

        public List<RateUsStep> Steps { get; set; }
    }
}
