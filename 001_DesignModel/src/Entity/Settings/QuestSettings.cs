/*
 * Quest settings: counts for master and weekly quests, the day the week starts, and optional daily
 * and weekly master rewards.
 */
using System;

namespace Design.Model.Entity.Settings
{
    public class QuestSettings : SettingObject
    {
        public int StandardQuestsAmountForMaster { get; set; }

        public int StandardWeeklyQuestsAmount { get; set; }

        public int MasterQuestsAmountForWeeklyMaster { get; set; }

        public DayOfWeek WeekStartDay { get; set; }

        public Reward DailyMasterQuestReward { get; set; }

        /// <summary>
        /// The nullable ids make both master rewards optional.
        /// </summary>
        public int? DailyMasterQuestRewardId { get; set; }

        public Reward WeeklyMasterQuestReward { get; set; }

        public int? WeeklyMasterQuestRewardId { get; set; }
    }
}
