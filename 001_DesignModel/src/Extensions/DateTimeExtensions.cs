/*
 * Daily and weekly reset boundaries at a time-of-day offset: two methods test if a timestamp
 * predates the latest boundary, two return the next one.
 */
using System;

namespace Design.Model.Extensions
{
    public static class DateTimeExtensions
    {
        public static bool NewDayStarted(this DateTime now, DateTime timestamp, TimeSpan offset)
        {
            var baseTime = now.Date + offset;
            // Offset 3h, now 10:00: base is today 03:00, so any earlier timestamp passes; at now
            // 02:00 only timestamps before yesterday 03:00 pass.
            return now > baseTime && timestamp < baseTime || timestamp < baseTime.AddDays(-1);
        }

        public static DateTime NextDay(this DateTime now, TimeSpan offset)
        {
            // Offset 6h: 05:00 gives today 06:00, 07:00 gives tomorrow 06:00.
            if (now.TimeOfDay < offset)
                return now.Date + offset;
            else
                return now.Date.AddDays(1) + offset;
        }

        public static bool NewWeekStarted(this DateTime now, DateTime timestamp, TimeSpan offset, DayOfWeek weekStartDay)
        {
            var days = 0;
            if (now.DayOfWeek == weekStartDay)
            {
                if (now.TimeOfDay < offset)
                    days = -7;
            }
            else
            {
                // Now Monday, start Wednesday: 2 becomes -5, which is last Wednesday.
                days = weekStartDay - now.DayOfWeek;
                if (days >= 0)
                    days = -(7 - days);
            }

            return timestamp < now.Date.AddDays(days) + offset;
        }
        
        public static DateTime NextWeek(this DateTime now, TimeSpan offset, DayOfWeek weekStartDay)
        {
            if (now.DayOfWeek == weekStartDay)
            {
                if (now.TimeOfDay < offset)
                    return now.Date + offset;
                else
                    return now.Date.AddDays(7) + offset;
            }
            else
            {
                var days = weekStartDay - now.DayOfWeek;
                // Now Friday, start Monday: -4 becomes 3, which is next Monday.
                if (days < 0)
                    days = 7 + days;
                return now.Date.AddDays(days) + offset;
            }
        }
    }
}
