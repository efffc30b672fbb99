/*
 * Reports one tracker user update, with reason HappyBattleDay, for each finished battle whose
 * event is flagged as an active game. Battles without that flag send nothing, and neither does any
 * battle while the base class holds no tracker user.
 */
using Braredex.Tracker.Client;
using Braredex.Tracker.Client.Dto;
using Braredex.Tracker.Client.ValueObjects;
using NORLAVEX.Core;
using Loging;
using NORLAVEX.Statistics.Events;

namespace NORLAVEX.Statistics.Handlers.Tracker
{
    public sealed class ActiveBattleFinishedHandler : TrackerHandler<BattleFinishedEvent>
    {
        public ActiveBattleFinishedHandler(ITrackerClient trackerClient) : base(trackerClient)
        {
        }

        public override void Handle(BattleFinishedEvent statisticEvent)
        {
            // No DTO can be built without a user, so nothing is sent or logged while
            // TrackerUserDto is null.
            if (TrackerUserDto == null)
                return;
            // Only active games pass this check; BattleFinishedHandler takes the same event type
            // without this filter.
            if (!statisticEvent.ActiveGame)
                return;

            var userDto = new TrackerUserUpdatedDto
            {
                User = TrackerUserDto,
                Deposits = null,
                EventTime = TimerManager.CurrentTime,
                Reason = TrackerUserUpdateReason.HappyBattleDay
            };

            LogService.Log(this, LogType.Statistics, "Tracker: active battle finised event.({0})", (int)userDto.Reason);
            TrackerClient.TrackUserUpdated(userDto);
        }
    }
}
