/*
 * Sends a tracker user update with reason JoinedClan each time an all-slots-filled event arrives,
 * provided a tracker user has been applied to the base class. No field of the event is read here,
 * so every occurrence is reported.
 */
using Braredex.Tracker.Client;
using Braredex.Tracker.Client.Dto;
using Braredex.Tracker.Client.ValueObjects;
using NORLAVEX.Core;
using Loging;
using NORLAVEX.Statistics.Events;

namespace NORLAVEX.Statistics.Handlers.Tracker
{
    public sealed class AllSlotsFilledHandler : TrackerHandler<AllSlotsFilledEvent>
    {
        public AllSlotsFilledHandler(ITrackerClient trackerClient) : base(trackerClient)
        {
        }

        public override void Handle(AllSlotsFilledEvent statisticEvent)
        {
            if (TrackerUserDto == null)
                return;

            // EventTime is the game timer at handling time, not a value carried by the event.
            var userDto = new TrackerUserUpdatedDto
            {
                User = TrackerUserDto,
                Deposits = null,
                EventTime = TimerManager.CurrentTime,
                Reason = TrackerUserUpdateReason.JoinedClan
            };

            LogService.Log(this, LogType.Statistics, "Tracker: all slots filled event.({0})", (int)userDto.Reason);
            TrackerClient.TrackUserUpdated(userDto);
        }
    }
}
