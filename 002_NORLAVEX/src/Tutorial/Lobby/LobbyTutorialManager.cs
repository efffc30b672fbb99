/*
 * Chooses, starts and ends the lobby tutorial scenarios based on which screen opens and on stored
 * progress. Initialize runs as a Zenject inject method. It builds a dictionary of scenario objects
 * for the unfinished FirstBattle, Quest and Shop tutorials, all sharing one ScenarioData, and
 * listens for view openings and reward updates. Screen-layer openings pick the current scenario
 * through RunTutorialStep, which closes and unhooks the previous one. Screen transitions and the
 * game-mode observation then activate the current scenario. Tick forwards frame time to it. When a
 * scenario reports completion, its entry is removed, and some types are reported to
 * TutorialService. Dispose undoes the subscriptions and closes the current scenario.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Design.Model.Enums;
using NORLAVEX.Core.ZenjectUi;
using NORLAVEX.Core.ZenjectUi.Layers;
using NORLAVEX.Core.ZenjectUi.Presenters;
using NORLAVEX.Core.ZenjectUi.Signals;
using NORLAVEX.Lobby.Profile;
using NORLAVEX.Lobby.Screens;
using NORLAVEX.Lobby.Screens.Domain;
using NORLAVEX.Lobby.Screens.Quests;
using NORLAVEX.Lobby.Screens.Shop;
using NORLAVEX.Lobby.Screens.Workshop;
using NORLAVEX.Lobby.Services;
using NORLAVEX.Lobby.Signals;
using NORLAVEX.Lobby.Signals.Room;
using NORLAVEX.Statistics.Statics;
using NORLAVEX.Tutorial.Battle.Scenarios;
using NORLAVEX.Tutorial.Battle.UI;
using NORLAVEX.Tutorial.Lobby.Scenarios.Battle;
using NORLAVEX.Tutorial.Lobby.Scenarios.Screen;
using NORLAVEX.Tutorial.Services;
using NORLAVEX.Tutorial.Signals;
using NORLAVEX.Tutorial.Statistics;
using NORLAVEX.UI.Domain.Rewards;
using UniRx;
using UnityEngine;
using Zenject;
using JetBrains.Annotations;
using TutorialScenario = Design.Model.Enums.TutorialScenario;

namespace NORLAVEX.Tutorial.Lobby
{
    public class LobbyTutorialManager : ITickable, IDisposable
    {
        #region Dependency Injection

        [Inject, UsedImplicitly] private TutorialService _tutorialService;
        [Inject, UsedImplicitly] private ICraftService _craftService;
        [Inject, UsedImplicitly] private ViewManager _viewManager;
        [Inject, UsedImplicitly] private ITutorialViewManager _tutorialViewManager;
        [Inject, UsedImplicitly] private ViewFacade _viewFacade;
        [Inject, UsedImplicitly] private ILobbyProfileModel _lobbyProfileModel;
        [Inject, UsedImplicitly] private IRewardService _rewardService;
        [Inject, UsedImplicitly] private ILobbyNotificationInfo _lobbyNotificationInfo;
        [Inject, UsedImplicitly] private ITutorialEventHandler _tutorialEventsHandler;
        [Inject, UsedImplicitly] private ILobbyModel _lobbyModel;
        [Inject, UsedImplicitly] private SignalBus _signalBus;

        #endregion


        /// <summary>
        /// The shop tutorial needs the profile's TotalBattles to reach 4; with 3 battles no shop
        /// scenario runs, and the shop opens with its daily-deals and special-offers toggles
        /// switched off and disabled.
        /// </summary>
        private const int TotalBattlesForShopTutorial = 4;
        private const int TotalBattlesForCraftTutorial = 2;

        /// <summary>
        /// Holds only scenarios that were unfinished when Initialize ran; entries are removed as
        /// scenarios complete. RunTutorialStep indexes it directly, so the requested scenario must
        /// still be present.
        /// </summary>
        private Dictionary<TutorialScenario, ITutorialScenario> _tutorialScenarios;
        /// <summary>
        /// At most one scenario is current; its OnScenarioComplete is hooked to this manager while
        /// it is current.
        /// </summary>
        private ITutorialScenario _currenTutorialScenario;
        private ViewLayer _screenLayer;

        /// <summary>
        /// Set before the first-battle completion is sent, so CheckBattleTutorial reports it at
        /// most once per manager, even if that request fails.
        /// </summary>
        private bool _isCheckReward;

        /// <summary>
        /// Screen-layer events are attached once, on the first OpenViewSignal for the screen layer.
        /// </summary>
        private bool _isListenAddView;
        /// <summary>
        /// Holds the game-mode count subscription; it is created at the end of Initialize and
        /// disposed once game modes are known.
        /// </summary>
        private CompositeDisposable _disposables;

        /// <summary>
        /// Set once OnBattleExist has resolved the game modes; until then every lobby opening
        /// restarts the observation with the counter at 0.
        /// </summary>
        private bool _isGetBattleStatus;
        /// <summary>
        /// True only when Initialize got past its early return; Dispose uses it to decide whether
        /// the layer events and disposables need releasing.
        /// </summary>
        private bool _subscribe;
        private int _getBattleStatusCounter;

        [Inject]
        public void Initialize()
        {
            if (_tutorialService.IsCompletedLobbyTutorial())
                return;

            var scenarioData = new ScenarioData(null, null, _tutorialViewManager, _viewManager, _tutorialEventsHandler);

            _tutorialScenarios = new Dictionary<TutorialScenario, ITutorialScenario>();

            // A waiting reward is checked immediately, not just on the next RewardUpdatedSignal.
            if (!_tutorialService.IsCompletedTutorial(TutorialScenario.FirstBattle))
            {
                _tutorialScenarios.Add(TutorialScenario.FirstBattle, new StartBattleScenario(scenarioData));
                CheckBattleTutorial();
            }

            if (!_tutorialService.IsCompletedTutorial(TutorialScenario.Quest))
            {
                _tutorialScenarios.Add(TutorialScenario.Quest, new QuestsScenario(scenarioData));
            }


            if (!_tutorialService.IsCompletedTutorial(TutorialScenario.Shop))
            {
                _tutorialScenarios.Add(TutorialScenario.Shop, new ShopScenario(scenarioData));
            }

            _signalBus.Subscribe<OpenViewSignal>(OnOpenView);
            _signalBus.Subscribe<RewardUpdatedSignal>(CheckBattleTutorial);

            _subscribe = true;
            _disposables = new CompositeDisposable();
        }

        public void Tick()
        {
            // Called every frame by Zenject as an ITickable; nothing happens when no scenario is
            // current.
            _currenTutorialScenario?.Update(Time.deltaTime);
        }

        private void OnOpenView(OpenViewSignal openViewSignal)
        {
            // Views on other layers leave the current scenario untouched.
            if (openViewSignal.ViewLayer != ViewLayers.ScreenLayer)
                return;
            
            if (!_isListenAddView)
            {
                _isListenAddView = true;
                _screenLayer = _viewManager.GetLayerById(ViewLayers.ScreenLayer);
                _screenLayer.OnAddViewAction += OnAddScreenToLayerAction;
                _screenLayer.OnTransitionInCompleteAction += OnTransitionInCompleteAction;
            }

            // Lobby: picks the lobby scenario but does not activate it; activation comes from a
            // finished screen transition or from OnBattleExist.
            if (openViewSignal.Type == typeof(LobbyPresenter))
            {
                SelectTutorialForLobby();

                if (!_isGetBattleStatus)
                {
                    _getBattleStatusCounter = 0;
                    _lobbyModel.ExistModes.ObserveCountChanged(true).Subscribe(OnBattleExist).AddTo(_disposables);
                }
            }

            else if (openViewSignal.Type == typeof(QuestsPresenter))
            {
                // Opening quests completes the Quest tutorial on the server only after
                // FirstBattle; in every other case the current scenario is closed.
                if (_tutorialService.IsCompletedTutorial(TutorialScenario.FirstBattle) &&
                    !_tutorialService.IsCompletedTutorial(TutorialScenario.Quest))
                {
                    _tutorialService.Complete(TutorialScenario.Quest, OnTutorialStepCompleted);
                }
                else
                {
                    CloseScenario();
                }
            }

            else if (openViewSignal.Type == typeof(ShopPresenter) &&
                     !_tutorialService.IsCompletedTutorial(TutorialScenario.Shop) &&
                     _lobbyProfileModel.LeaderboardItemModel.TotalBattles >= TotalBattlesForShopTutorial)
            {
                // If the shop scenario is already current, nothing happens, so it is not activated
                // twice.
                if (_currenTutorialScenario is ShopScenario) 
                    return;
                
                RunTutorialStep(TutorialScenario.Shop, TutorialScenarioType.Shop);
                _currenTutorialScenario.Activate();
            }
            else
            {
                CloseScenario();
            }
            
        }

        private void OnDressListener()
        {
            _tutorialService.Complete(TutorialScenario.Outfit, OnTutorialStepCompleted);
        }
        

        private void OnTransitionInCompleteAction()
        {
            _currenTutorialScenario?.Activate();
        }

        /// <summary>
        /// ObserveCountChanged(true) reports the current count on subscribe, so this first runs
        /// with the counter at 1. If Solo is already listed, the lobby scenario is chosen and
        /// activated then. Otherwise the next change in the number of modes (counter 2) does it,
        /// whatever modes it contains.
        /// </summary>
        private void OnBattleExist(int count)
        {
            _getBattleStatusCounter++;
            
            if (_lobbyModel.ExistModes.Contains(GameMode.Solo) || _getBattleStatusCounter == 2)
            {
                _disposables.Dispose();
                _isGetBattleStatus = true;
                SelectTutorialForLobby();
                _currenTutorialScenario?.Activate();
            }
        }

        /// <summary>
        /// Priority order is FirstBattle, then Quest, then Shop (only with at least 4 battles);
        /// when none applies, the current scenario is closed. Activation is left to the caller.
        /// </summary>
        private void SelectTutorialForLobby()
        {
            if (!_tutorialService.IsCompletedTutorial(TutorialScenario.FirstBattle))
            {
                RunTutorialStep(TutorialScenario.FirstBattle, TutorialScenarioType.FirstBattle);
            }
            
            else if (!_tutorialService.IsCompletedTutorial(TutorialScenario.Quest))
            {
                RunTutorialStep(TutorialScenario.Quest, TutorialScenarioType.Quest);
            }
            
            else if (!_tutorialService.IsCompletedTutorial(TutorialScenario.Shop) &&
                     _lobbyProfileModel.LeaderboardItemModel.TotalBattles >= TotalBattlesForShopTutorial)
            {
                if (_currenTutorialScenario is ShopScenario) 
                    return;
                
                RunTutorialStep(TutorialScenario.Shop, TutorialScenarioType.Shop);
            }
            else
            {
                CloseScenario();
            }
        }

        private void OnAddScreenToLayerAction()
        {
            // Re-read on every view added to the screen layer: the lobby with FirstCraft
            // unfinished raises the new-craft notification flag, and the shop before 4 battles
            // gets its two offer toggles off and non-interactive.
            var currentScreen = _viewManager
                .GetLayerById(ViewLayers.ScreenLayer)
                .CurrentWindow;

            if (currentScreen is LobbyPresenter && !_tutorialService.IsCompletedTutorial(TutorialScenario.FirstCraft))
            {
                _lobbyNotificationInfo.NewCraftItem.Value = true;
            }

            if (currentScreen is ShopPresenter && _lobbyProfileModel.LeaderboardItemModel.TotalBattles <
                TotalBattlesForShopTutorial)
            {
                var shopPresenter = currentScreen as ShopPresenter;

                shopPresenter.DailyDealsToggle.isOn = false;
                shopPresenter.DailyDealsToggle.interactable = false;
                shopPresenter.SpecialOffersToggle.isOn = false;
                shopPresenter.SpecialOffersToggle.interactable = false;
            }
        }

        private void OnSwitchAction()
        {
            var workshopPresenter = _viewManager
                .GetLayerById(ViewLayers.ScreenLayer)
                .CurrentWindow as WorkshopPresenter;

            // Only acts while the workshop's outfits panel is active: FirstCraft runs first, and
            // Outfit runs once FirstCraft is done.
            if (workshopPresenter != null && workshopPresenter.OutfitsPresenter.isActiveAndEnabled)
            {
                if (!_tutorialService.IsCompletedTutorial(TutorialScenario.FirstCraft))
                {
                    RunTutorialStep(TutorialScenario.FirstCraft, TutorialScenarioType.Craft);
                    _currenTutorialScenario?.Activate();
                    return;
                }

                if (_tutorialService.IsCompletedTutorial(TutorialScenario.FirstCraft) &&
                    !_tutorialService.IsCompletedTutorial(TutorialScenario.Outfit))
                {
                    RunTutorialStep(TutorialScenario.Outfit, TutorialScenarioType.Outfit);
                    _currenTutorialScenario?.Activate();
                }
            }
        }

        /// <summary>
        /// Three cases. With no current scenario, the requested one is taken from the dictionary
        /// and hooked without activating it. With a different type, the old one is closed and
        /// unhooked, and the new one is hooked, also without activating. With the same type, the
        /// current scenario is activated again.
        /// </summary>
        private void RunTutorialStep(TutorialScenario scenario, TutorialScenarioType scenarioType)
        {
            if (_currenTutorialScenario == null)
            {
                _currenTutorialScenario = _tutorialScenarios[scenario];
                _currenTutorialScenario.OnScenarioComplete += OnScenarioComplete;
                return;
            }

            if (_currenTutorialScenario.Type != scenarioType)
            {
                CloseScenario();

                _currenTutorialScenario = _tutorialScenarios[scenario];
                _currenTutorialScenario.OnScenarioComplete += OnScenarioComplete;
            }
            else
            {
                _currenTutorialScenario?.Activate();
            }
        }

        /// <summary>
        /// The handler is unhooked, but _currenTutorialScenario stays set, so a later
        /// RunTutorialStep of another type still closes it. FirstBattle keeps its entry; its
        /// completion is sent from CheckBattleTutorial. Quest is only removed here, because its
        /// server completion comes from opening the quests screen. Craft fires
        /// CompleteCraftTutorialSignal and records BeginFirstCraft. Shop and Storage are removed
        /// and reported to the service. Any other type throws ArgumentOutOfRangeException.
        /// </summary>
        private void OnScenarioComplete(TutorialScenarioType type)
        {
            if (_currenTutorialScenario != null)
                _currenTutorialScenario.OnScenarioComplete -= OnScenarioComplete;

            switch (type)
            {
                case TutorialScenarioType.FirstBattle:
                    break;

                case TutorialScenarioType.Quest:
                    _tutorialScenarios.Remove(TutorialScenario.Quest);
                    break;
                case TutorialScenarioType.Craft:
                  
                    _signalBus.Fire(new CompleteCraftTutorialSignal());                    
                    _tutorialEventsHandler.CompleteStep(TutorialStepStatics.BeginFirstCraft);
                    _tutorialScenarios.Remove(TutorialScenario.FirstCraft);
                    break;

                case TutorialScenarioType.Outfit:
                    
                    _tutorialScenarios.Remove(TutorialScenario.Outfit);
                    break;

                case TutorialScenarioType.Shop:
                    _tutorialScenarios.Remove(TutorialScenario.Shop);
                    _tutorialService.Complete(TutorialScenario.Shop, OnTutorialStepCompleted);
                    break;

                case TutorialScenarioType.Storage:
                    _tutorialScenarios.Remove(TutorialScenario.Storage);
                    _tutorialService.Complete(TutorialScenario.Storage, OnTutorialStepCompleted);
                    break;

                default:
                    throw new ArgumentOutOfRangeException();
            }

        }

        /// <summary>
        /// With no current scenario this only leaves the field null; otherwise the handler is
        /// unhooked before Close runs.
        /// </summary>
        private void CloseScenario()
        {
            if (_currenTutorialScenario != null)
            {
                _currenTutorialScenario.OnScenarioComplete -= OnScenarioComplete;
                _currenTutorialScenario.Close();
            }

            _currenTutorialScenario = null;
        }

        private void OnCraftCompleteListener()
        {
        }

        /// <summary>
        /// Skips a missing reward and a FirstBattleTutorialRewardInfo. It sends completion only
        /// while FirstBattle is unfinished and RewardCount is above 0, recording FirstBattleEnd
        /// first. After one such send, the _isCheckReward flag stops further checks.
        /// </summary>
        private void CheckBattleTutorial()
        {
            if (_isCheckReward)
                return;

            IRewardInfo rewardInfo = _rewardService.GetRewardInfo();
            if (rewardInfo == null ||
                rewardInfo is FirstBattleTutorialRewardInfo)
                return;

            if (!_tutorialService.IsCompletedTutorial(TutorialScenario.FirstBattle) &&
                _rewardService.RewardCount > 0)
            {
                _isCheckReward = true;
                _tutorialEventsHandler.CompleteStep(TutorialStepStatics.FirstBattleEnd);
                _tutorialService.Complete(TutorialScenario.FirstBattle, OnTutorialStepCompleted);
            }
        }

        private void OnTutorialStepCompleted()
        {
        }

        /// <summary>
        /// TryUnsubscribe tolerates handlers that were never added, so this also works after
        /// Initialize returned early; layer events and disposables are released only when
        /// _subscribe is set.
        /// </summary>
        public void Dispose()
        {
            _signalBus.TryUnsubscribe<OpenViewSignal>(OnOpenView);
            _signalBus.TryUnsubscribe<RewardUpdatedSignal>(CheckBattleTutorial);
            
            if (_subscribe)
            {
                _screenLayer.OnAddViewAction -= OnAddScreenToLayerAction;
                _screenLayer.OnTransitionInCompleteAction -= OnTransitionInCompleteAction;
                _disposables.Dispose();
            }

            _currenTutorialScenario?.Close();
        }
    }
}
