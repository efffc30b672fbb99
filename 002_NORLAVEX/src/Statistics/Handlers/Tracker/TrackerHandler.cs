using Braredex.Tracker.Client;
using Braredex.Tracker.Client.Dto;
using NORLAVEX.Statistics.Events;

namespace NORLAVEX.Statistics.Handlers.Tracker
{
    /// <summary>
    /// Base of the tracker handlers: the client to report through and the tracker user, which stays
    /// null (and the handlers silent) until ApplyUserDto sets it.
    /// </summary>
    public abstract class TrackerHandler<TEvent> : ITrackerHandler, IEventHandler<TEvent> where TEvent : IStatisticEvent
    {
        protected TrackerHandler(ITrackerClient trackerClient)
        {
            TrackerClient = trackerClient;
        }

        protected ITrackerClient TrackerClient { get; }

        protected TrackerUserDto TrackerUserDto { get; private set; }

        public void ApplyUserDto(TrackerUserDto trackerUserDto)
        {
            TrackerUserDto = trackerUserDto;
        }

        public abstract void Handle(TEvent statisticEvent);
    }
}
