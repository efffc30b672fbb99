/*
 * Quest window with daily and weekly tabs, each showing its quest list and a countdown to that
 * period's end time. A tab switch, or a quest status or reward signal, rebuilds the list from
 * IQuestsService for the selected tab. Update rewrites the countdown at most once every 0.2 s of
 * real time. A tab switch zeroes _nextUpdate so the new period's countdown shows on the next
 * frame.
 */
namespace NORLAVEX.Lobby.Screens.Quests {
    using System.Collections.Generic;
    using Battle.Settings;
    using Core;
    using Core.Ui;
    using Core.ZenjectUi.Presenters;
    using Factory;
    using JetBrains.Annotations;
    using Lobby.Profile;
    using Lobby.Rest.Api;
    using Lobby.Services;
    using Lobby.Signals;
    using Mails;
    using SmartLocalization.Scripts.uGUI;
    using UnityEngine;
    using UnityEngine.UI;
    using Zenject;
    using Object = UnityEngine.Object;

    public sealed class QuestsPresenter : WindowPresenter {
	    private const float UpdateTime = 0.2f;
	    [Inject, UsedImplicitly] private IUiFactory   _uiFactory;
	    [Inject, UsedImplicitly] private IQuestsService _questsService;
	    [Inject, UsedImplicitly] private ILobbyNotificationInfo _lobbyNotificationInfo;
	    [Inject, UsedImplicitly] private readonly SignalBus _signalBus;
	    
	    private LocalizedTextMeshPro _headerLocalization;
	    private LocalizedTextMeshPro _refreshTimeLocalization;
	    private TabToggleButton      _dailyToggleButton;
	    private TabToggleButton      _weeklyToggleButton;
	    private Transform            _content;
	    
	    /// <summary>
	    /// Holds the selected period's end time. The countdown shown is this value minus
	    /// TimerManager.CurrentTime.
	    /// </summary>
	    private System.DateTime _remainTime;
	    private float           _nextUpdate;

	    public override void BindComponents() {
		    base.BindComponents();
		    BindComponent("Header/Text",               out _headerLocalization);
		    BindComponent("RefreshText",               out _refreshTimeLocalization);
		    BindComponent("TabsToggleGroup/DailyQuests",  out _dailyToggleButton);
		    BindComponent("TabsToggleGroup/WeeklyQuests", out _weeklyToggleButton);
		    BindComponent("Content",                      out _content);
	    }

	    protected override void OnInit() {
		    base.OnInit();
		    // The window opens on the weekly tab once all daily quests are done, and on the daily
		    // tab otherwise. Opening it also clears the new-quests and quests-updated flags.
		    if (_questsService.DailyQuestsCompleted()) {
			    _weeklyToggleButton.isOn = true;
		    }
		    else {
			    _dailyToggleButton.isOn = true;
		    }
		    _lobbyNotificationInfo.NewQuests.Value = false;
		    _lobbyNotificationInfo.QuestsUpdated.Value = false;
	    }

	    protected override void OnEnable() {
		    base.OnEnable();
		    // Listeners and signal subscriptions are added on enable and removed on disable, so a
		    // disabled window does not rebuild its list.
		    _dailyToggleButton.onValueChanged.AddListener(OnDailyQuests);
		    _weeklyToggleButton.onValueChanged.AddListener(OnWeeklyQuests);
		    _signalBus.Subscribe<QuestStatusUpdatedSignal>(OnQuestsStatusUpdated);
		    _signalBus.Subscribe<QuestRewardUpdatedSignal>(OnQuestsStatusUpdated);
	    }

	    protected override void OnDisable() {
		    _dailyToggleButton.onValueChanged.RemoveListener(OnDailyQuests);
		    _weeklyToggleButton.onValueChanged.RemoveListener(OnWeeklyQuests);
		    _signalBus.TryUnsubscribe<QuestStatusUpdatedSignal>(OnQuestsStatusUpdated);
		    _signalBus.TryUnsubscribe<QuestRewardUpdatedSignal>(OnQuestsStatusUpdated);
		    base.OnDisable();
	    }

	    protected override void Update() {
		    base.Update();
		    if (_nextUpdate > Time.realtimeSinceStartup) {
			    return;
		    }
		    _refreshTimeLocalization.UpdateArgs(TimeExtensions.GetFormatedTime(_remainTime - TimerManager.CurrentTime));
		    _nextUpdate = Time.realtimeSinceStartup + UpdateTime;
	    }

	    private void OnDailyQuests(bool status) {
		    // Only a true value, meaning this tab has just become selected, does anything.
		    if (!status) {
			    return;
		    }
		    _nextUpdate = 0;
		    _remainTime = _questsService.DailyEndTime;
		    _headerLocalization.UpdateValue("Quests.DailyTitle");
		    ApplyQuests(_questsService.GetDailyQuests());
	    }

	    private void OnWeeklyQuests(bool status) {
		    if (!status) {
			    return;
		    }
		    _nextUpdate = 0;
		    _remainTime = _questsService.WeekEndTime;
		    _headerLocalization.UpdateValue("Quests.WeeklyTitle");
		    ApplyQuests(_questsService.GetWeeklyQuests());
	    }

	    private void OnQuestsStatusUpdated() {
		    // Both signals refresh whichever tab is on. When the daily tab is off, the weekly tab
		    // is refreshed.
		    if (_dailyToggleButton.isOn) {
			    OnDailyQuests(true);
		    }
		    else {
			    OnWeeklyQuests(true);
		    }
	    }

	    private void ApplyQuests(List<IQuestInfo> questInfos) {
		    // Old items are walked backwards and detached before Destroy, because Unity destroys
		    // objects only at the end of the frame. Detaching removes them from _content at once,
		    // and going backwards keeps the remaining child indices valid.
		    for (var i = _content.childCount - 1; i >= 0; i--) {
			    var child = _content.GetChild(i);
			    child.SetParent(null);
			    Object.Destroy(child.gameObject);
		    }
		    foreach (var info in questInfos) {
			    _uiFactory.CreateQuestItemView(_content).ApplyQuest(info);
		    }
	    }
    }
}
