/*
 * One step of daily bonus settings: its Order within them, the time before it opens, and an
 * optional reward through a nullable id.
 */
using System;
using Design.Model.Base;
using Design.Model.Entity.Settings;

namespace Design.Model.Entity
{
    public class DailyBonus : DesignEntity
    {
        #region Properties

        public DailyBonusSettings DailyBonusSettings { get; set; }
        public int DailyBonusSettingsId { get; set; }
        public int Order { get; set; }
        public TimeSpan TimeToOpen { get; set; }
        public Reward Reward { get; set; }
        public int? RewardId { get; set; }

        #endregion
    }
}
