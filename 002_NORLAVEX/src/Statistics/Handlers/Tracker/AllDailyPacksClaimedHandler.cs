/*
 * Sends a tracker user update with reason ThreeSessions when a daily reward event is marked as the
 * last reward. Other daily rewards are ignored, as is any reward while no tracker user is set.
 * DailyPacksClaimedHandler reacts to the same event type by count instead.
 */
using Braredex.Tracker.Client;
using Braredex.Tracker.Client.Dto;
using Braredex.Tracker.Client.ValueObjects;
using NORLAVEX.Core;
using Loging;
using NORLAVEX.Statistics.Events;

namespace NORLAVEX.Statistics.Handlers.Tracker
{
    public sealed class AllDailyPacksClaimedHandler : TrackerHandler<DailyRewardTakenEvent>
    {
        public AllDailyPacksClaimedHandler(ITrackerClient trackerClient) : base(trackerClient)
        {
        }

        public override void Handle(DailyRewardTakenEvent statisticEvent)
        {
            if (TrackerUserDto == null)
                return;

            // LastReward is the only trigger and no count is checked, so the update goes out each
            // time an event carries that flag.
            if (!statisticEvent.LastReward)
                return;
                
            // Deposits is null; of these handlers, only DepositHandler attaches deposit records.
            var userDto = new TrackerUserUpdatedDto
            {
                User = TrackerUserDto,
                Deposits = null,
                EventTime = TimerManager.CurrentTime,
                Reason = TrackerUserUpdateReason.ThreeSessions
            };

            LogService.Log(this, LogType.Statistics, "Tracker: all daily packs claimed event.({0})", (int)userDto.Reason);
            TrackerClient.TrackUserUpdated(userDto);
        }
    }
}
