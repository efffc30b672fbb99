/*
 * Game-wide values: the offset at which a new day starts, a daily deals cap, rating thresholds and
 * a switch for test purchases.
 */
using System;

namespace Design.Model.Entity.Settings
{
    public class GameGlobalSettings : SettingObject
    {
        public TimeSpan NewDayOffset { get; set; }
        public int DailyDealsLimit { get; set; }
        public int MinRating { get; set; }
        public int MinMatchesToPlayForRating { get; set; }
        public bool EnableTestPurchases { get; set; }
    }
}
