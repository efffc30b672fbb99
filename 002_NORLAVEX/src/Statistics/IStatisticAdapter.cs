/*
 * Initializes a statistics backend and sends any IStatisticEvent to it.
 */
using NORLAVEX.Statistics.Events;

namespace NORLAVEX.Statistics
{
    public interface IStatisticAdapter
    {
        void Initialize();
        void Send(IStatisticEvent statisticEvent);
    }
}
