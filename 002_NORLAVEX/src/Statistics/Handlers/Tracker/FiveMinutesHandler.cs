/*
 * Sends a single FiveMinsOnRegDay tracker update the first time a time-in-game event reports
 * exactly five minutes during the first session. A flag kept in PlayerPrefs under FiveMinutesKey
 * records that it was sent, so later runs of the game skip it as well.
 */
using Braredex.Tracker.Client;
using Braredex.Tracker.Client.Dto;
using Braredex.Tracker.Client.ValueObjects;
using NORLAVEX.Core;
using Loging;
using NORLAVEX.Statistics.Events;
using PlayerPrefs = UnityEngine.PlayerPrefs;

namespace NORLAVEX.Statistics.Handlers.Tracker
{
    public sealed class FiveMinutesHandler : TrackerHandler<TimeInGameEvent>
    {
        private const string FiveMinutesKey = "FiveMinutes";
        
        private bool _fiveMinutes;

        public FiveMinutesHandler(ITrackerClient trackerClient) : base(trackerClient)
        {
            // The stored flag is read once, here. A missing key gives 0, so a fresh install starts
            // with the flag off.
            _fiveMinutes = PlayerPrefs.GetInt(FiveMinutesKey, 0) == 1;
        }

        public override void Handle(TimeInGameEvent statisticEvent)
        {
            if (TrackerUserDto == null)
                return;

            // Once the update has been sent, this returns before any event field is read.
            if (_fiveMinutes)
                return;
            
            if (statisticEvent.Minutes != 5 || statisticEvent.SesionCount != 1)
                return;

            // The flag is set and saved before the tracker call, so a second five-minute event in
            // the first session does not repeat the update.
            _fiveMinutes = true;
            PlayerPrefs.SetInt(FiveMinutesKey, 1);
            
            var userDto = new TrackerUserUpdatedDto
            {
                User = TrackerUserDto,
                Deposits = null,
                EventTime = TimerManager.CurrentTime,
                Reason = TrackerUserUpdateReason.FiveMinsOnRegDay
            };

            LogService.Log(this, LogType.Statistics, "Tracker: send FIVE(5) minutes in registration day event.({0})", (int)userDto.Reason);
            TrackerClient.TrackUserUpdated(userDto);
        }
    }
}
