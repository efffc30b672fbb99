using System;

namespace NORLAVEX.Battle.Settings
{
    public static class TimeExtensions
    {
        /// <summary>
        /// Hours (not wrapped at a day), minutes and seconds, e.g. 1 day 2 h 3 min 4 s gives
        /// "26:03:04"; a negative span shows as "0:00:00".
        /// </summary>
        public static string GetFormatedTime(this TimeSpan timeSpan)
        {
            if (timeSpan < TimeSpan.Zero)
            {
                timeSpan = TimeSpan.Zero;
            }

            return string.Format("{0}:{1:00}:{2:00}", (int) timeSpan.TotalHours, timeSpan.Minutes, timeSpan.Seconds);
        }
    }
}
