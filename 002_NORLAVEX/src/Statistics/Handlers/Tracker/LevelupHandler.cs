/*
 * Maps level-ups to tracker user updates: level 2 is reported with reason AttackingIn5PvPsOnRegDay
 * and level 5 with NameYourSectorQuest. Every other level returns without sending or logging, as
 * does any level-up while no tracker user is set.
 */
using Braredex.Tracker.Client;
using Braredex.Tracker.Client.Dto;
using Braredex.Tracker.Client.ValueObjects;
using NORLAVEX.Core;
using Loging;
using NORLAVEX.Statistics.Events;

namespace NORLAVEX.Statistics.Handlers.Tracker
{
    public sealed class LevelupHandler : TrackerHandler<LevelupEvent>
    {
        public LevelupHandler(ITrackerClient trackerClient) : base(trackerClient)
        {
        }

        public override void Handle(LevelupEvent statisticEvent)
        {
            if (TrackerUserDto == null)
                return;

            TrackerUserUpdateReason reason;
            // Example: a LevelupEvent with Level 3 falls through to the else branch and returns,
            // so only levels 2 and 5 produce an update.
            if (statisticEvent.Level == 2)
            {
                reason = TrackerUserUpdateReason.AttackingIn5PvPsOnRegDay;
            }
            else if (statisticEvent.Level == 5)
            {
                reason = TrackerUserUpdateReason.NameYourSectorQuest;
            }
            else
            {
                return;
            }
            
            // The chosen reason is the only field that differs between the two levels.
            var userDto = new TrackerUserUpdatedDto
            {
                User = TrackerUserDto,
                Deposits = null,
                EventTime = TimerManager.CurrentTime,
                Reason = reason
            };

            LogService.Log(this, LogType.Statistics, "Tracker: level up event.({0})", (int)userDto.Reason);
            TrackerClient.TrackUserUpdated(userDto);
        }
    }
}
