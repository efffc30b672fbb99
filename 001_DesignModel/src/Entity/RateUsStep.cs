/*
 * One ordered step of rate-us settings, with a period and a step type, tied to its settings by
 * required id.
 */
using Design.Model.Base;
using Design.Model.Entity.Settings;
using Design.Model.Enums;

namespace Design.Model.Entity
{
    public class RateUsStep : DbEntity
    {
        #region Properties

        public RateUsSettings RateUsSettings { get; set; }
        public int RateUsSettingsId { get; set; }

        public int Order { get; set; }
        public System.TimeSpan Period { get; set; }

        public RateUsStepType Type { get; set; }

        #endregion
    }
}
