/*
 * Declares the first start time as an offset-aware value and playtime as a float.
 */
using System;

namespace NORLAVEX.Lobby.RateUs
{
    public interface IPlaytimeTracker
    {
        DateTimeOffset FirstStartDateTime { get; }

        float Playtime { get; }
    }
}
