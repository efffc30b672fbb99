/*
 * Reports completion of the craft tutorial as a tracker user update with reason
 * ReachedLevel5OnRegDay. Nothing is read from the event itself. The handler only needs a tracker
 * user on the base class; without one it returns before building the DTO.
 */
using Braredex.Tracker.Client;
using Braredex.Tracker.Client.Dto;
using Braredex.Tracker.Client.ValueObjects;
using NORLAVEX.Core;
using Loging;
using NORLAVEX.Statistics.Events;

namespace NORLAVEX.Statistics.Handlers.Tracker
{
    public sealed class CompleteCraftTutorialHandler : TrackerHandler<CompleteCraftTutorialEvent>
    {
        public CompleteCraftTutorialHandler(ITrackerClient trackerClient) : base(trackerClient)
        {
        }

        public override void Handle(CompleteCraftTutorialEvent statisticEvent)
        {
            if (TrackerUserDto == null)
                return;
            
            var userDto = new TrackerUserUpdatedDto
            {
                User = TrackerUserDto,
                Deposits = null,
                EventTime = TimerManager.CurrentTime,
                Reason = TrackerUserUpdateReason.ReachedLevel5OnRegDay
            };

            // The cast to int makes the log show the reason's numeric value rather than its name.
            LogService.Log(this, LogType.Statistics, "Tracker: complete craft tutorial event.({0})", (int)userDto.Reason);
            TrackerClient.TrackUserUpdated(userDto);
        }
    }
}
