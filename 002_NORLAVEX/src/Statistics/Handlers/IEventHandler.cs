/*
 * Handles one statistic event type. TEvent is contravariant, so a handler for a base event type
 * also fits a derived event type.
 */
using NORLAVEX.Statistics.Events;

namespace NORLAVEX.Statistics.Handlers
{
    public interface IEventHandler<in TEvent> where TEvent : IStatisticEvent
    {
        void Handle(TEvent statisticEvent);
    }
}
