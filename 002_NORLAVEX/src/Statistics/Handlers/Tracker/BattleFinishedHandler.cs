/*
 * Reports every finished battle to the tracker as a FiveMinsOnRegDay update. When the event's
 * Count is exactly 10, it follows with a second update whose reason is TenMinsOnRegDay. Both go
 * through TrackUserUpdated, one after the other, within a single call.
 */
using Braredex.Tracker.Client;
using Braredex.Tracker.Client.Dto;
using Braredex.Tracker.Client.ValueObjects;
using NORLAVEX.Core;
using Loging;
using NORLAVEX.Statistics.Events;

namespace NORLAVEX.Statistics.Handlers.Tracker
{
    public sealed class BattleFinishedHandler : TrackerHandler<BattleFinishedEvent>
    {
        public BattleFinishedHandler(ITrackerClient trackerClient) : base(trackerClient)
        {
        }

        public override void Handle(BattleFinishedEvent statisticEvent)
        {
            if (TrackerUserDto == null)
                return;

            var userDto = new TrackerUserUpdatedDto
            {
                User = TrackerUserDto,
                Deposits = null,
                EventTime = TimerManager.CurrentTime,
                Reason = TrackerUserUpdateReason.FiveMinsOnRegDay
            };
            
            LogService.Log(this, LogType.Statistics, "Tracker: battle finised event.({0})", (int)userDto.Reason);
            TrackerClient.TrackUserUpdated(userDto);

            // Only the exact value 10 sends the second update: a Count of 9 or 11 returns after
            // the first send.
            if (statisticEvent.Count != 10)
                return;

            // The same DTO object is changed and passed again, so its time and reason are
            // refreshed before the second call.
            userDto.EventTime = TimerManager.CurrentTime;
            userDto.Reason = TrackerUserUpdateReason.TenMinsOnRegDay;
            
            LogService.Log(this, LogType.Statistics, "Tracker: 10 battle finised event.({0})", (int)userDto.Reason);
            TrackerClient.TrackUserUpdated(userDto);
        }
    }
}
