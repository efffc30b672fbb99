/*
 * Sends one tracker user update with reason BasicWizardCompleted when the battle tutorial
 * completes. No field of the event is read. The only gate is whether the base class holds a
 * tracker user, and with none the event is dropped without logging.
 */
using Braredex.Tracker.Client;
using Braredex.Tracker.Client.Dto;
using Braredex.Tracker.Client.ValueObjects;
using NORLAVEX.Core;
using Loging;
using NORLAVEX.Statistics.Events;

namespace NORLAVEX.Statistics.Handlers.Tracker
{
    public sealed class CompleteBattleTutorialHandler : TrackerHandler<CompleteBattleTutorialEvent>
    {
        public CompleteBattleTutorialHandler(ITrackerClient trackerClient) : base(trackerClient)
        {
        }

        public override void Handle(CompleteBattleTutorialEvent statisticEvent)
        {
            if (TrackerUserDto == null)
                return;
            
            var userDto = new TrackerUserUpdatedDto
            {
                User = TrackerUserDto,
                Deposits = null,
                EventTime = TimerManager.CurrentTime,
                Reason = TrackerUserUpdateReason.BasicWizardCompleted
            };

            // The reason is logged as its integer value, as in the other tracker handlers.
            LogService.Log(this, LogType.Statistics, "Tracker: complete battle tutorial event.({0})", (int)userDto.Reason);
            TrackerClient.TrackUserUpdated(userDto);
        }
    }
}
