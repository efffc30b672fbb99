using System;
using Braredex.Tracker.Client.Dto;
using JetBrains.Annotations;
using NORLAVEX.Lobby.Profile;
using NORLAVEX.Lobby.Services;
using NORLAVEX.Lobby.Signals;
using NORLAVEX.Statistics.Events;
using NORLAVEX.Statistics.Handlers.Tracker;
using NORLAVEX.Tutorial.Signals;
using UnityEngine;
using Zenject;

namespace NORLAVEX.Statistics
{
    /// <summary>
    /// Turns the project-wide signals into statistics: on sign-in the tracked user is handed to the
    /// adapters and the analytics counters are read from the server; each minute of play sends the
    /// time in game with the number of the session (the launches, counted in PlayerPrefs); a battle
    /// finished is counted in the character's statistics, kept on the server; the battle tutorial
    /// completed is sent as well.
    /// </summary>
    public sealed class StatisticsListener : IInitializable, IDisposable
    {
        private const string SessionCountKey = "SessionCount";

        [Inject, UsedImplicitly] private IStatisticsNotifier _statisticsNotifier;
        [Inject, UsedImplicitly] private ITrackerHandler _trackerHandler;
        [Inject, UsedImplicitly] private ILobbyStatisticsService _lobbyStatisticsService;
        [Inject, UsedImplicitly] private ILobbyProfileModel _lobbyProfileModel;
        [Inject, UsedImplicitly] private ICharacterStatisticsModel _characterStatisticsModel;
        [Inject, UsedImplicitly] private SignalBus _signalBus;

        private int _sessionCount;

        public void Initialize()
        {
            _sessionCount = PlayerPrefs.GetInt(SessionCountKey) + 1;
            PlayerPrefs.SetInt(SessionCountKey, _sessionCount);

            _signalBus.Subscribe<PlayerAuthenticatedSignal>(OnPlayerAuthenticated);
            _signalBus.Subscribe<TimeInGameSignal>(OnTimeInGame);
            _signalBus.Subscribe<BattleEndSignal>(OnBattleEnd);
            _signalBus.Subscribe<CompleteBattleTutorialSignal>(OnCompleteBattleTutorial);
        }

        public void Dispose()
        {
            _signalBus.TryUnsubscribe<PlayerAuthenticatedSignal>(OnPlayerAuthenticated);
            _signalBus.TryUnsubscribe<TimeInGameSignal>(OnTimeInGame);
            _signalBus.TryUnsubscribe<BattleEndSignal>(OnBattleEnd);
            _signalBus.TryUnsubscribe<CompleteBattleTutorialSignal>(OnCompleteBattleTutorial);
        }

        private void OnPlayerAuthenticated()
        {
            _trackerHandler.ApplyUserDto(new TrackerUserDto {Id = _lobbyProfileModel.AccountId.Value});
            _lobbyStatisticsService.GetAnalyticsData();
        }

        private void OnTimeInGame(TimeInGameSignal timeInGameSignal)
        {
            var timeInGameEvent = _statisticsNotifier.GetEvent<TimeInGameEvent>();
            timeInGameEvent.Minutes = timeInGameSignal.Time;
            timeInGameEvent.SesionCount = _sessionCount;
            _statisticsNotifier.Send(timeInGameEvent);
        }

        /// <summary>
        /// A battle in which the player dealt damage counts as an active game.
        /// </summary>
        private void OnBattleEnd(BattleEndSignal battleEndSignal)
        {
            var count = ++_characterStatisticsModel.BattleFinishedCount;
            _lobbyStatisticsService.SetBattleFinishedCount(count);

            var battleFinishedEvent = _statisticsNotifier.GetEvent<BattleFinishedEvent>();
            battleFinishedEvent.ActiveGame = battleEndSignal.TotalDamage > 0;
            battleFinishedEvent.Count = count;
            _statisticsNotifier.Send(battleFinishedEvent);
        }

        private void OnCompleteBattleTutorial()
        {
            _statisticsNotifier.Send<CompleteBattleTutorialEvent>();
        }
    }
}
