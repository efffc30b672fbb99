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
	    
	    public void Initialize() {
		    _signalBus.Subscribe<QuestStatusUpdatedSignal>(OnQuestsStatusUpdated);
		    // Arms the first timer at startup, without waiting for a status signal.
		    OnQuestsStatusUpdated();
	    }

	    public void Dispose() {
		    _signalBus.TryUnsubscribe<QuestStatusUpdatedSignal>(OnQuestsStatusUpdated);
	    }

	    private void OnUpdateQuests(long time) {
		    _questsService.GetStatus();
		    _questsService.GetRewards();
	    }

	    /// <summary>
	    /// Every status update starts another one-shot timer, and earlier ones are not cancelled. A
	    /// past end time gives a negative delay, which fires at once.
	    /// </summary>
	    private void OnQuestsStatusUpdated() {
		    Observable.Timer(_questsService.DailyEndTime - TimerManager.CurrentTime).Subscribe(OnUpdateQuests);
	    }
    }
}
