/*
 * Drives the lobby window: it binds child widgets by path, wires button clicks to screens or
 * popups, and mirrors profile, lobby-model and notification values onto the UI through UniRx
 * subscriptions. The battle button has two modes. If the lobby model lists an existing Solo
 * battle, a click fires a reconnect; otherwise it fires a room search for the selected game mode.
 * Signals from the bus then lock or unlock the button. OnInit must run before OnStart, because it
 * creates the disposable container that OnStart's subscriptions are added to, and OnDestroy later
 * disposes.
 */
using System;
using System.Globalization;
using DG.Tweening;
using Design.Model.Enums;
using JetBrains.Annotations;
using SolmeVex.Audio;
using SmartLocalization.Scripts;
using NORLAVEX.Battle.Network;
using NORLAVEX.Core;
using NORLAVEX.Core.ZenjectUi.Layers;
using NORLAVEX.Core.ZenjectUi.Presenters;
using NORLAVEX.DesignModel;
using NORLAVEX.Lobby.Extensions;
using NORLAVEX.Lobby.GUI;
using NORLAVEX.Lobby.Mailbox;
using NORLAVEX.Lobby.Popups;
using NORLAVEX.Lobby.Popups.ChangeName;
using NORLAVEX.Lobby.Popups.Friends;
using NORLAVEX.Lobby.Popups.Info;
using NORLAVEX.Lobby.Popups.Squad;
using NORLAVEX.Lobby.Profile;
using NORLAVEX.Lobby.Rest.Api.Model;
using NORLAVEX.Lobby.Screens.BattleInfo;
using NORLAVEX.Lobby.Screens.Character;
using NORLAVEX.Lobby.Screens.Character.Squad;
using NORLAVEX.Lobby.Screens.Domain;
using NORLAVEX.Lobby.Screens.Leaderboard;
using NORLAVEX.Lobby.Screens.Quests;
using NORLAVEX.Lobby.Screens.Shop;
using NORLAVEX.Lobby.Screens.Workshop;
using NORLAVEX.Lobby.Services;
using NORLAVEX.Lobby.Signals;
using NORLAVEX.Lobby.Signals.Room;
using TMPro;
using UniRx;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace NORLAVEX.Lobby.Screens
{
    public class LobbyPresenter : WindowPresenter
    {
        private Button _changeNameButton;

        private TextMeshProUGUI _characterNameText;
        private TextMeshProUGUI _userXpText;
        private ILocalizedText _battleButtonText;
        private Image _reconnectIcon;

        private GameModeSwitcher _gameModeSwitcher;
        private Button _craftButton;
        private Button _battleInfoButton;
        private Button _startBattleButton;


        private Button _shopButton;
        private Button _friendsButton;
        private Button _questsButton;
        private Button _mailboxButton;

        private Button _leaderboardButton;

        private Transform _craftNotification;
        private Transform _newQuestNotification;
        private Transform _questUpdatedNotification;
        private Transform _mailboxNotification;
        private Transform _friendNotification;

        private DailyBonusContainer _dailyBonusContainer;


        [Inject, UsedImplicitly] private SignalBus _signalBus;
        [Inject, UsedImplicitly] private ILobbyProfileModel _lobbyProfile;
        [Inject, UsedImplicitly] private IWalletModel _wallet;
        [Inject, UsedImplicitly] private ILobbyModel _lobbyModel;
        [Inject, UsedImplicitly] private LobbyCharacterPresenter _characterPresenter;
        [Inject, UsedImplicitly] private IDesignSnapshot _designModel;
        [Inject, UsedImplicitly] private ILobbyNotificationInfo _lobbyNotificationInfo;
        [Inject, UsedImplicitly] private LeaderboardService _leaderboardService;
        [Inject, UsedImplicitly] private IRewardService _rewardService;
        [Inject, UsedImplicitly] private IDailyBonusService _dailyBonusService;
        [Inject, UsedImplicitly] private TeamService _teamService;


        private CompositeDisposable _disposables;
        private bool _reconnect;

        private LobbySquadPresenter _lobbySquadPresenter;

        public LobbyCharacterPresenter LobbyCharacterPresenter => _characterPresenter;

        public Button ShopButton => _shopButton;

        public Button QuestsButton => _questsButton;

        public Button CraftButton => _craftButton;

        public Button StartBattleButton => _startBattleButton;

        /// <summary>
        /// The string paths tie each field to a child of this window's view, so renaming or moving
        /// a child in the view means changing its path here.
        /// </summary>
        public override void BindComponents()
        {
            BindComponent("ChangeNameButton", out _changeNameButton);
            BindComponent("ChangeNameButton/Text", out _characterNameText);
            BindComponent("ChangeNameButton/XpText", out _userXpText);
            BindComponent("BottomButtons/CraftButton", out _craftButton);
            BindComponent("BottomButtons/CraftButton/Notification", out _craftNotification);
            BindComponent("GameModeSwitcher", out _gameModeSwitcher);
            BindComponent("TopButtons/BattleInfoButton", out _battleInfoButton);
            BindComponent("BottomButtons/BattleButton", out _startBattleButton);
            BindComponent("BottomButtons/BattleButton/Text", out _battleButtonText);
            BindComponent("BottomButtons/BattleButton/ReconnectIcon", out _reconnectIcon);
            BindComponent("BottomButtons/ShopButton", out _shopButton);
            BindComponent("BottomButtons/QuestsButton", out _questsButton);
            BindComponent("BottomButtons/QuestsButton/NewNotification", out _newQuestNotification);
            BindComponent("BottomButtons/QuestsButton/UpdateNotification", out _questUpdatedNotification);
            BindComponent("BottomButtons/FriendsButton", out _friendsButton);
            BindComponent("BottomButtons/FriendsButton/Notification", out _friendNotification);
            BindComponent("DailyBonusContainer", out _dailyBonusContainer);
            BindComponent("TopButtons/MailboxButton", out _mailboxButton);
            BindComponent("TopButtons/MailboxButton/Notification", out _mailboxNotification);
            BindComponent("TopButtons/LeaderboardButton", out _leaderboardButton);
            BindComponent("LobbySquadPresenter", out _lobbySquadPresenter);
        }

        protected override void OnStart()
        {
            base.OnStart();

            // With squad mode turned off, the switcher is hidden and Solo is forced as the
            // selected mode, so OnChangeGameMode keeps the battle button visible.
            if (DebugSettings.Instance.Settings.EnableSquadMode)
            {
                _gameModeSwitcher.Initialize(_lobbyModel, _teamService);
            }
            else
            {
                _gameModeSwitcher.gameObject.SetActive(false);
                _lobbyModel.SelectedGameMode.Value = GameMode.Solo;
            }

            _friendsButton.gameObject.SetActive(false);
            _lobbySquadPresenter.Initialize(_teamService, _lobbyModel, _lobbyProfile, _signalBus);
            _reconnectIcon.gameObject.SetActive(false);
            // Runs before the listeners and subscriptions below, so a squad-unlock popup can be
            // queued and shown when the lobby opens.
            CheckViewsInLobby();

            _dailyBonusService.GetStatus();

            _changeNameButton.onClick.AddListener(OnChangeName);
            _craftButton.onClick.AddListener(OnCraftButtonClick);
            _battleInfoButton.onClick.AddListener(OnBattleInfo);
            _startBattleButton.onClick.AddListener(OnStartBattle);
            _shopButton.onClick.AddListener(OnShopButtonClick);
            _mailboxButton.onClick.AddListener(OnMailboxClick);
            _leaderboardButton.onClick.AddListener(OnLeaderboardClick);
            _questsButton.onClick.AddListener(OnQuests);
            _friendsButton.onClick.AddListener(OnFriendsButtonClick);

            _characterPresenter.OnClickAction += OnCharacter;

            _signalBus.Subscribe<FindRoomSignal>(OnFindRoom);
            _signalBus.Subscribe<FindRoomFailSignal>(OnFindRoomFail);
            _signalBus.Subscribe<ReconnectFailSignal>(OnReconnectFail);
            _signalBus.Subscribe<DailyBonusStartSignal>(OnDailyBonusStart);

            // These AddTo calls depend on _disposables from OnInit; without it they would have no
            // container to join.
            _lobbyProfile.Name.Subscribe(OnSetName).AddTo(_disposables);
            _lobbyProfile.NewMailsCount.Subscribe(OnNewMail).AddTo(_disposables);
            // Passing true makes UniRx push the current count at once, so the button state is
            // right on open and not only after the first change. When a Solo battle exists the
            // button switches to reconnect; otherwise it shows the normal label. The switcher and
            // the reward-status request only apply when no battle exists at all.
            _lobbyModel.ExistModes.ObserveCountChanged(true).Subscribe(i =>
            {
                if (!_lobbyModel.ExistModes.Contains(GameMode.Solo))
                {
                    SetConnectStatus();
                }
                else
                {
                    SetReconnectStatus();
                }

                if (_lobbyModel.ExistModes.Count == 0)
                {
                    _rewardService.GetStatus();
                }

                _gameModeSwitcher.gameObject.SetActive(_lobbyModel.ExistModes.Count == 0 &&
                                                       DebugSettings.Instance.Settings.EnableSquadMode);
            }).AddTo(_disposables);

            // All three craft flags share one handler that recomputes their OR, so the badge stays
            // lit while any one of them is still true.
            _lobbyNotificationInfo.NewUpgradePoints.Subscribe(OnUpdateCraftNotification).AddTo(_disposables);
            _lobbyNotificationInfo.NewCraftItem.Subscribe(OnUpdateCraftNotification).AddTo(_disposables);
            _lobbyNotificationInfo.NewBoosters.Subscribe(OnUpdateCraftNotification).AddTo(_disposables);
            _lobbyNotificationInfo.NewQuests.Subscribe(v => _newQuestNotification.gameObject.SetActive(v))
                .AddTo(_disposables);
            _lobbyNotificationInfo.QuestsUpdated
                .Subscribe(v => _questUpdatedNotification.gameObject.SetActive(v)).AddTo(_disposables);
            _lobbyNotificationInfo.FriendsUpdated
                .Subscribe(v => _friendNotification.gameObject.SetActive(v)).AddTo(_disposables);
            // Subscribing pushes the current mode at once, so the battle button shows or hides
            // immediately.
            _lobbyModel.SelectedGameMode.Subscribe(OnChangeGameMode).AddTo(_disposables);
        }

        protected override void OnInit()
        {
            base.OnInit();

            // Rounds the rating to two decimals and formats it in the player's culture; for
            // example 1234.5678 becomes 1234.57, or 1234,57 where a comma is the decimal
            // separator.
            _userXpText.text = System.Math.Round(_lobbyProfile.LeaderboardItemModel.Rating, 2)
                .ToString(CultureInfo.CurrentCulture);
            _disposables = new CompositeDisposable();
            _dailyBonusContainer.Hide();
        }

        /// <summary>
        /// Undoes every listener, event handler and signal subscription made in OnStart.
        /// TryUnsubscribe is used so a handler that was never subscribed does not throw. The UniRx
        /// subscriptions end together when _disposables is disposed.
        /// </summary>
        protected override void OnDestroy()
        {
            _changeNameButton.onClick.RemoveListener(OnChangeName);
            _craftButton.onClick.RemoveListener(OnCraftButtonClick);
            _battleInfoButton.onClick.RemoveListener(OnBattleInfo);
            _startBattleButton.onClick.RemoveListener(OnStartBattle);
            _shopButton.onClick.RemoveListener(OnShopButtonClick);
            _mailboxButton.onClick.RemoveListener(OnMailboxClick);
            _leaderboardButton.onClick.RemoveListener(OnLeaderboardClick);
            _questsButton.onClick.RemoveListener(OnQuests);
            _friendsButton.onClick.RemoveListener(OnFriendsButtonClick);

            _characterPresenter.OnClickAction -= OnCharacter;

            _signalBus.TryUnsubscribe<FindRoomSignal>(OnFindRoom);
            _signalBus.TryUnsubscribe<FindRoomFailSignal>(OnFindRoomFail);
            _signalBus.TryUnsubscribe<ReconnectFailSignal>(OnReconnectFail);
            _signalBus.TryUnsubscribe<DailyBonusStartSignal>(OnDailyBonusStart);

            _disposables.Dispose();
            base.OnDestroy();
        }

        private void OnSetName(string newName)
        {
            // An empty name is ignored, so the label keeps the last non-empty name.
            if (newName != string.Empty) _characterNameText.text = newName;
        }

        private void OnShopButtonClick()
        {
            ViewFacade.OpenScreen<ShopPresenter>();
        }


        private void OnChangeName()
        {
            ViewFacade.OpenPopup<ChangeNamePresenter>();
        }

        private void OnCraftButtonClick()
        {
            ViewFacade.OpenScreen<WorkshopPresenter>();
        }

        private bool CurrentTabMaterials
        {
            get => PlayerPrefs.GetInt("CraftTab") == 0;
            set
            {
                PlayerPrefs.SetInt("CraftTab", value ? 0 : 1);
                PlayerPrefs.Save();
            }
        }

        private void OnBattleInfo()
        {
            ViewFacade.OpenScreen<BattleInfoPresenter>();
        }

        /// <summary>
        /// With _reconnect set, the button locks and the icon spins forever: each loop adds another
        /// -360 degrees, one per second. Then the reconnect signals fire and the battle-start path
        /// is skipped. The warning popup appears only when the wallet and the inventory are both
        /// full; one full alone still starts the search.
        /// </summary>
        private void OnStartBattle()
        {
            if (_reconnect)
            {
                _startBattleButton.interactable = false;
                _reconnectIcon.gameObject.SetActive(true);

                _reconnectIcon.transform.DORotate(new Vector3(0, 0, -360f), 1f, RotateMode.FastBeyond360)
                    .SetLoops(-1, LoopType.Incremental);

                _signalBus.Fire(new ButtonClickSignal {ButtonName = "LobbyReconnect"});
                _signalBus.Fire<ReconnectSignal>();
                return;
            }

            if (_lobbyProfile.IsWalletFull(_wallet, _designModel) &&
                _lobbyProfile.IsInventoryFull(_designModel))
            {
                ViewFacade.OpenPopup<StartBattleWarningPresenter>();
                return;
            }

            AudioManager.Play("start_battle_button");
            _signalBus.Fire(new ButtonClickSignal {ButtonName = "LobbyBattleStart"});
            // This presenter also listens for FindRoomSignal, so OnFindRoom locks the button right
            // after this fire.
            _signalBus.Fire(new FindRoomSignal {GameMode = _lobbyModel.SelectedGameMode.Value});
        }

        private void OnFindRoom()
        {
            _startBattleButton.interactable = false;
        }

        /// <summary>
        /// Unlocks the button that OnFindRoom locked, so the player can retry after the info popup.
        /// </summary>
        private void OnFindRoomFail()
        {
            _startBattleButton.interactable = true;
            ViewFacade.OpenPopup<InfoPresenter>("Couldn't find room.");
        }

        /// <summary>
        /// SetConnectStatus clears _reconnect and hides the spinner, so the next click searches for
        /// a new room instead of reconnecting again.
        /// </summary>
        private void OnReconnectFail()
        {
            _startBattleButton.interactable = true;
            SetConnectStatus();
            _reconnectIcon.gameObject.SetActive(false);
            ViewFacade.SetView<BattleEndPopup>(ViewLayers.PopupLayer);
        }

        private void OnCharacter()
        {
            ViewFacade.OpenScreen<WorkshopPresenter>();
        }

        private void OnMailboxClick()
        {
            ViewFacade.OpenScreen<MailboxPresenter>();
        }

        private void OnNewMail(int mailCount)
        {
            _mailboxNotification.gameObject.SetActive(mailCount > 0);
        }

        /// <summary>
        /// A CurrentScenario of 0 means no bonus is running, so the container is hidden. Otherwise
        /// the bonus whose Order matches the scenario gives TimeToOpen, and the remaining time is
        /// start + TimeToOpen − now. For example, start 1000, now 1600 and TimeToOpen 3600 give
        /// 3000, in whatever unit the stamps use.
        /// </summary>
        private void OnDailyBonusStart(DailyBonusStartSignal dailyBonusStartSignal)
        {
            var dailyBonusStatus = dailyBonusStartSignal.DailyBonusStatus;

            _dailyBonusContainer.gameObject.SetActive(dailyBonusStatus.CurrentScenario != 0);

            if (dailyBonusStatus.CurrentScenario != 0)
            {
                _dailyBonusContainer.Show();

                var description = _designModel.DailyBonusSettings.Bonuses.Find(s => s.Order == dailyBonusStatus.CurrentScenario);
                var time = dailyBonusStatus.StartStamp - TimerManager.CurrentTime + description.TimeToOpen;

                _dailyBonusContainer.ApplyModel(time);
            }
        }

        /// <summary>
        /// Shared by the ExistModes observer and OnReconnectFail; it puts the button back into the
        /// normal start-battle look and behaviour.
        /// </summary>
        private void SetConnectStatus()
        {
            _startBattleButton.image.color = new Color32(255, 243, 194, 225);
            _battleButtonText.UpdateValue("Lobby.ToBattleButton.InBattle");
            _reconnect = false;
            _reconnectIcon.gameObject.SetActive(false);
        }

        /// <summary>
        /// The spinner is not shown here; only a click in OnStartBattle shows it.
        /// </summary>
        private void SetReconnectStatus()
        {
            _startBattleButton.image.color = new Color32(255, 78, 78, 225);
            _battleButtonText.UpdateValue("Lobby.ToBattleButton.Reconnect");
            _reconnect = true;
        }

        private void OnFriendsButtonClick()
        {
            ViewFacade.OpenPopup<FriendsPopup>();
        }

        private void OnLeaderboardClick()
        {
            ViewFacade.OpenScreen<LeaderboardPresenter>();
        }

        private void OnQuests()
        {
            ViewFacade.OpenScreen<QuestsPresenter>();
        }

        /// <summary>
        /// The argument is ignored; the badge is recomputed from all three flags so one flag
        /// turning false cannot hide a badge another still needs.
        /// </summary>
        private void OnUpdateCraftNotification(bool value)
        {
            _craftNotification.gameObject.SetActive(_lobbyNotificationInfo.NewUpgradePoints.Value ||
                                                    _lobbyNotificationInfo.NewCraftItem.Value ||
                                                    _lobbyNotificationInfo.NewBoosters.Value);
        }

        private void OnChangeGameMode(GameMode mode)
        {
            // The start button exists only for Solo; in other modes it is hidden.
            _startBattleButton.gameObject.SetActive(mode == GameMode.Solo);
        }

        /// <summary>
        /// The squad check runs first because it may add to the popup queue that CheckPopupsInQueue
        /// then processes.
        /// </summary>
        private void CheckViewsInLobby()
        {
            CheckOnOpenSquadMode();
            ViewFacade.CheckPopupsInQueue();
        }

        private void CheckOnOpenSquadMode()
        {
            // The -1 default marks a player who has never seen the unlock popup. Writing 1 and
            // saving right away makes the popup queue at most once per device, the first time the
            // team service allows the mode.
            if (!DebugSettings.Instance.Settings.EnableSquadMode) return;
            if (PlayerPrefs.GetInt("OpenSquadMode", -1) == -1 && _teamService.IsCanPlayMode)
            {
                PlayerPrefs.SetInt("OpenSquadMode", 1);
                PlayerPrefs.Save();
                ViewFacade.PopupsQueue.Add(typeof(SquadModeUnlockedPopup), null);
            }
        }
    }
}
