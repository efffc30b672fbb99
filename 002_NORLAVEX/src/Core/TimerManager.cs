using System;

namespace NORLAVEX.Core
{
    /// <summary>
    /// The clock that countdowns and analytics stamps read. Times are UTC, the same clock the
    /// server stamps its replies with.
    /// </summary>
    public static class TimerManager
    {
        public static DateTime CurrentTime => DateTime.UtcNow;

        public static DateTime ServerTime => CurrentTime;
    }
}
