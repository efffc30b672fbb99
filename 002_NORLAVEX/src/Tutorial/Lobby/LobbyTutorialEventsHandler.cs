/*
 * Turns lobby signals into tutorial step completions while the lobby tutorial is unfinished.
 * Initialize subscribes six signal handlers on the SignalBus, unless the tutorial service already
 * reports the lobby tutorial complete. The _initialize flag records whether that subscription
 * happened, so Dispose only unsubscribes when there is something to remove. Room-search and craft
 * begin/finish signals are mapped to step constants through the inherited CompleteStep. The first
 * or second variant of a step is chosen from scenario progress and the profile's outfit count.
 * After a room search or a finished craft, the handler rechecks completion and drops all
 * subscriptions once the lobby tutorial counts as done.
 */
using System;
using Design.Model.Enums;
using NORLAVEX.Core.ZenjectUi.Signals;
using NORLAVEX.Lobby.Profile;
using NORLAVEX.Lobby.Services;
using NORLAVEX.Lobby.Signals;
using NORLAVEX.Lobby.Signals.Room;
using NORLAVEX.Statistics.Statics;
using NORLAVEX.Tutorial.Battle;
using NORLAVEX.Tutorial.Rest.Proxies;
using NORLAVEX.Tutorial.Services;
using NORLAVEX.Tutorial.Signals;
using NORLAVEX.Tutorial.Statistics;
using UniRx;
using UnityEngine;
using Zenject;
using JetBrains.Annotations;

namespace NORLAVEX.Tutorial.Lobby
{
    public class LobbyTutorialEventsHandler : TutorialEventsHandler
    {
        #region Dependency Injection
		
        [Inject, UsedImplicitly] private IRewardService _rewardService;
        [Inject, UsedImplicitly] private ViewFacade _viewFacade;
        [Inject, UsedImplicitly] private TutorialService _tutorialService;
        [Inject, UsedImplicitly] private ILobbyProfileModel _lobbyProfileModel;
        [Inject, UsedImplicitly] private SignalBus _signalBus;

        #endregion

        /// <summary>
        /// True only while the subscriptions from Initialize are live; Unlisten clears it and
        /// Dispose reads it.
        /// </summary>
        private bool _initialize;

        public override void Initialize()
        {
            // With the lobby tutorial already done, nothing is subscribed and _initialize stays
            // false, so Dispose does nothing.
            if (_tutorialService.IsCompletedLobbyTutorial())
                return;

            _initialize = true;

            _signalBus.Subscribe<RewardUpdatedSignal>(OnRewardUpdateListener);
            _signalBus.Subscribe<OpenViewSignal>(OpenViewListener);
            _signalBus.Subscribe<CloseViewCompleteSignal>(OnCloseViewListener);
            _signalBus.Subscribe<OutfitCraftFinishSignal>(OnFinishCraftListener);
            _signalBus.Subscribe<OutfitCraftBeginSignal>(OnBeginCraftListener);
            _signalBus.Subscribe<FindRoomSignal>(FindRoomListener);
        }

        public override void Dispose()
        {
            if (_initialize)
            {
                Unlisten();
            }
        }

        private void Unlisten()
        {
            // Cleared first, so a Dispose after CheckTutorial has already unlistened does not run
            // this again; Zenject's TryUnsubscribe does not throw for a handler that is no longer
            // subscribed.
            _initialize = false;

            _signalBus.TryUnsubscribe<RewardUpdatedSignal>(OnRewardUpdateListener);
            _signalBus.TryUnsubscribe<OpenViewSignal>(OpenViewListener);
            _signalBus.TryUnsubscribe<CloseViewCompleteSignal>(OnCloseViewListener);
            _signalBus.TryUnsubscribe<OutfitCraftFinishSignal>(OnFinishCraftListener);
            _signalBus.TryUnsubscribe<OutfitCraftBeginSignal>(OnBeginCraftListener);
            _signalBus.TryUnsubscribe<FindRoomSignal>(FindRoomListener);
        }

        private void OnRewardUpdateListener()
        {
        }
        
        private void OpenViewListener(OpenViewSignal openViewSignal)
        {
        }

        private void OnCloseViewListener(CloseViewCompleteSignal closeViewSignal)
        {
        }

        private void FindRoomListener(FindRoomSignal findRoomSignal)
        {
            // The second-battle step is recorded only once FirstBattle is complete; the completion
            // check that may unlisten runs either way.
            if (_tutorialService.IsCompletedTutorial(TutorialScenario.FirstBattle))
            {
                CompleteStep(TutorialStepStatics.StartSecondBattle);
            }

            CheckTutorial();
        }

        private void OnBeginCraftListener()
        {
            // Example: with Outfit unfinished and 0 outfits this records BeginFirstCraft; with 1
            // outfit, or with Outfit finished, it records BeginSecondCraft.
            CompleteStep(!_tutorialService.IsCompletedTutorial(TutorialScenario.Outfit) && _lobbyProfileModel.Outfits.Count < 1
                ? TutorialStepStatics.BeginFirstCraft
                : TutorialStepStatics.BeginSecondCraft);
        }

        private void OnFinishCraftListener()
        {
            // This test uses <= 1, unlike the begin handler: with Outfit unfinished, 0 or 1
            // outfits give FinishFirstCraft and 2 outfits give FinishSecondCraft.
            CompleteStep(!_tutorialService.IsCompletedTutorial(TutorialScenario.Outfit) && _lobbyProfileModel.Outfits.Count <= 1
                ? TutorialStepStatics.FinishFirstCraft
                : TutorialStepStatics.FinishSecondCraft);

            CheckTutorial();
        }

        /// <summary>
        /// Runs after room search and craft finish; once TutorialService's count-based check
        /// passes, every subscription is removed and later signals are ignored.
        /// </summary>
        private void CheckTutorial()
        {
            if (_tutorialService.IsCompletedLobbyTutorial())
                Unlisten();
        }
    }
}
