/*
 * Returns an event instance of a requested type TEvent that derives from T.
 */
using NORLAVEX.Statistics.Events;

namespace NORLAVEX.Statistics
{
    public interface IStatisticsMessageContainer<in T> where T : IStatisticEvent
    {
        TEvent GetEvent<TEvent>() where TEvent : T;
    }
}
