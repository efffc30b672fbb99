namespace NORLAVEX.Lobby.Screens.Quests {
    using System;
    using Core;
    using JetBrains.Annotations;
    using Lobby.Services;
    using Lobby.Signals;
    using UniRx;
    using Zenject;

    /// <summary>
    /// Schedules a quest status and reward reload for the moment the current daily period ends.
    /// </summary>
    public sealed class QuestsUpdateChecker : IInitializable, IDisposable {
	    [Inject, UsedImplicitly] private IQuestsService _questsService;
	    [Inject, UsedImplicitly] private readonly SignalBus _signalBus;
	    private IDisposable _timer;
	    private DateTime? _timerEndTime;
	    
	    public void Initialize() {
		    _signalBus.Subscribe<QuestStatusUpdatedSignal>(OnQuestsStatusUpdated);
		    // Arms the first timer at startup, without waiting for a status signal.
		    OnQuestsStatusUpdated();
	    }

	    public void Dispose() {
		    _signalBus.TryUnsubscribe<QuestStatusUpdatedSignal>(OnQuestsStatusUpdated);
		    _timer?.Dispose();
		    _timer = null;
	    }

	    private void OnUpdateQuests(long time) {
		    _questsService.GetStatus();
		    _questsService.GetRewards();
	    }

	    /// <summary>
	    /// Every status update replaces the pending one-shot timer. A past end time fires at once,
	    /// the first time only, so a reload that does not advance the end time does not repeat.
	    /// </summary>
	    private void OnQuestsStatusUpdated() {
		    var delay = _questsService.DailyEndTime - TimerManager.CurrentTime;
		    if (delay < TimeSpan.Zero && _timerEndTime == _questsService.DailyEndTime) {
			    return;
		    }
		    _timer?.Dispose();
		    _timerEndTime = _questsService.DailyEndTime;
		    _timer = Observable.Timer(delay).Subscribe(OnUpdateQuests);
	    }
    }
}
