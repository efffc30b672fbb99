/*
 * Applies a tracker client's TrackerUserDto. Unlike the event handlers, it does not extend
 * IEventHandler.
 */
using Braredex.Tracker.Client.Dto;
using NORLAVEX.Statistics.Handlers;
using NORLAVEX.Statistics.Events;


namespace NORLAVEX.Statistics.Handlers.Tracker
{
    public interface ITrackerHandler
    {
        void ApplyUserDto(TrackerUserDto trackerUserDto);
    }
}
