/*
 * Sends statistic events either by type alone or as a given instance, and inherits GetEvent for
 * obtaining event instances.
 */
using NORLAVEX.Statistics.Events;

namespace NORLAVEX.Statistics
{
    public interface IStatisticsNotifier : IStatisticsMessageContainer<IStatisticEvent>
    {
        void Send<TEvent>()
            where TEvent : IStatisticEvent;

        void Send<TEvent>(TEvent messageNotify)
            where TEvent : IStatisticEvent;
    }
}
