/*
 * A flags enum of repeat intervals in which each value is a distinct bit, so values can be
 * combined. None is 1, not 0, so it also occupies a bit.
 */
using System;

namespace NORLAVEX.Notifications
{
    [Flags]
    public enum RepeatInterval
    {
        None = 1,
        Era = 1 << 1,
        Year = 1 << 2,
        Month = 1 << 3,
        Day = 1 << 4,
        Hour = 1 << 5,
        Minute = 1 << 6,
        Second = 1 << 7,
        Week = 1 << 8,
        Weekday = 1 << 9,
        WeekdayOrdinal = 1 << 10,
        Quarter = 1 << 11
    }
}
