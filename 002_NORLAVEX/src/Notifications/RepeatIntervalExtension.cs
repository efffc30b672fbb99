/*
 * Maps each RepeatInterval to a fixed TimeSpan, counting a month as 30 days and Era as 36500 days.
 * Any other value, None included, yields TimeSpan.Zero.
 */
using System;

namespace NORLAVEX.Notifications
{
    public static class RepeatIntervalExtension
    {
        public static TimeSpan ToTimeSpan(this RepeatInterval repeatInterval)
        {
            if (repeatInterval == RepeatInterval.Day)
                return TimeSpan.FromDays(1);

            if (repeatInterval == RepeatInterval.Hour)
                return TimeSpan.FromHours(1);

            if (repeatInterval == RepeatInterval.Era)
                return TimeSpan.FromDays(36500);

            if (repeatInterval == RepeatInterval.Minute)
                return TimeSpan.FromMinutes(1);

            if (repeatInterval == RepeatInterval.Month)
                return TimeSpan.FromDays(30);

            if (repeatInterval == RepeatInterval.Second)
                return TimeSpan.FromSeconds(1);

            if (repeatInterval == RepeatInterval.Week)
                return TimeSpan.FromDays(7);

            // Default value.
            return TimeSpan.Zero;
        }
    }
}
