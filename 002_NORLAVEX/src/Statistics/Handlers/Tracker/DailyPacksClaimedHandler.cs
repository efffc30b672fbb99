/*
 * Sends a tracker user update with reason FirstOpeningWindowBank when the running total of taken
 * daily rewards equals RewardTakenCount. It shares the event type with
 * AllDailyPacksClaimedHandler, but it keys on the total rather than on the last-reward flag.
 */
using Braredex.Tracker.Client;
using Braredex.Tracker.Client.Dto;
using Braredex.Tracker.Client.ValueObjects;
using NORLAVEX.Core;
using Loging;
using NORLAVEX.Statistics.Events;

namespace NORLAVEX.Statistics.Handlers.Tracker
{
    public sealed class DailyPacksClaimedHandler : TrackerHandler<DailyRewardTakenEvent>
    {
        /// <summary>
        /// Public, so the threshold can be read from outside the handler.
        /// </summary>
        public const int RewardTakenCount = 10;

        public DailyPacksClaimedHandler(ITrackerClient trackerClient) : base(trackerClient)
        {
        }

        public override void Handle(DailyRewardTakenEvent statisticEvent)
        {
            if (TrackerUserDto == null)
                return;

            // The match is exact: a total of 10 fires, while 9 and 11 do not, so a total that
            // jumps past 10 produces no update.
            if (statisticEvent.TotalTakenCount != RewardTakenCount)
                return;
                
            var userDto = new TrackerUserUpdatedDto
            {
                User = TrackerUserDto,
                Deposits = null,
                EventTime = TimerManager.CurrentTime,
                Reason = TrackerUserUpdateReason.FirstOpeningWindowBank
            };

            LogService.Log(this, LogType.Statistics, "Tracker: daily packs claimed event.({0})", (int)userDto.Reason);
            TrackerClient.TrackUserUpdated(userDto);
        }
    }
}
