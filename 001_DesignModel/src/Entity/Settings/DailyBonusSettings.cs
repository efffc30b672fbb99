/*
 * Wraps the daily bonus table in a single list of DailyBonus entries, which the constructor
 * creates empty.
 */
using System.Collections.Generic;

namespace Design.Model.Entity.Settings
{
    public class DailyBonusSettings : SettingObject
    {
        public DailyBonusSettings()
        {
            Bonuses = new List<DailyBonus>();
        }

        public List<DailyBonus> Bonuses { get; set; }
    }
}
