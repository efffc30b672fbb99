/*
 * Completes outfit crafts whose timers have run out and shows the result. Initialize watches the
 * count of in-progress outfits and asks the craft service for the current list, retrying every two
 * seconds on failure. While the list is non-empty, a one-second poll looks for an overdue craft
 * and asks the server to complete it. On success it fires OutfitCraftFinishSignal and either opens
 * the completion popup or queues it behind a reward screen. The poll and the retry timer share
 * _disposables, so emptying the list also cancels a pending retry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Design.Model.Entity;
using JetBrains.Annotations;
using NORLAVEX.Core;
using NORLAVEX.Core.ZenjectUi;
using NORLAVEX.Core.ZenjectUi.Layers;
using NORLAVEX.Core.ZenjectUi.Presenters;
using NORLAVEX.Core.ZenjectUi.Signals;
using NORLAVEX.DesignModel;
using NORLAVEX.Lobby.Market.Items;
using NORLAVEX.Lobby.Popups.CraftOutfit;
using NORLAVEX.Lobby.Profile;
using NORLAVEX.Lobby.Rest.Api.Model;
using NORLAVEX.Lobby.Screens.Rewards;
using NORLAVEX.Lobby.Screens.Workshop;
using NORLAVEX.Lobby.Services;
using Zenject;
using UniRx;

namespace NORLAVEX.Lobby.Screens
{
    public class LobbyOutfitCraftChecker : IInitializable, IDisposable
    {
        [Inject]
        [UsedImplicitly]
        private ICraftService _craftService;

        [Inject]
        [UsedImplicitly]
        private ILobbyProfileModel _lobbyProfileModel;

        [Inject]
        [UsedImplicitly]
        private IDesignSnapshot _designSnapshot;

        [Inject]
        [UsedImplicitly]
        private ViewFacade _viewFacade;

        [Inject]
        [UsedImplicitly]
        private ViewManager _viewManager;

        [Inject]
        [UsedImplicitly]
        private readonly SignalBus _signalBus;

        private CompositeDisposable _disposables;
        private CompositeDisposable _progressDisposables;
        /// <summary>
        /// Ids whose Complete request is in flight; stops the same craft being requested again on
        /// later ticks until that request succeeds or fails.
        /// </summary>
        private readonly List<int?> _completingCraft = new List<int?>();

        /// <summary>
        /// Whether the one-second poll is running; stops a second poll from starting when the count
        /// moves between non-zero values.
        /// </summary>
        private bool _isSubscribe = false;

        public void Initialize()
        {
            _disposables = new CompositeDisposable();
            _progressDisposables = new CompositeDisposable();
            _lobbyProfileModel.OutfitsInProgress.ObserveCountChanged()
                .Subscribe(OnOutfitsCountChange)
                .AddTo(_progressDisposables);

            OnOutfitsCountChange(_lobbyProfileModel.OutfitsInProgress.Count);
            
            _craftService.GetInProgress(OnGetInProgress, OnGetInProgressFail);
        }

        public void Dispose()
        {
            _disposables.Clear();
            _progressDisposables.Clear();
        }

        private void OnOutfitsCountChange(int newCount)
        {
            SetSubscriberStatus(_lobbyProfileModel.OutfitsInProgress.Count != 0);
        }

        private void CheckOutfitsInProgress(long l)
        {
            foreach (OutfitInProgress outfit in _lobbyProfileModel.OutfitsInProgress)
            {
                // Only crafts more than one second past their end qualify: an end 2 seconds ago
                // gives -2 and is completed, while 0.5 seconds ago gives -0.5 and waits.
                if (outfit.EndStamp.Subtract(TimerManager.CurrentTime).TotalSeconds < -1d && !_completingCraft.Contains(outfit.OutfitLevelId))
                {
                    _completingCraft.Add(outfit.OutfitLevelId);
                    int? outfitLevelId = outfit.OutfitLevelId;
                    // The failure path removes the id so a later tick can retry it.
                    _craftService.Complete(outfitLevelId, OnCraftCompleteSuccess, () => { _completingCraft.Remove(outfitLevelId); OnCraftCompleteFail(); });
                    // At most one completion request is sent per tick; other overdue crafts wait
                    // for later ticks.
                    break;
                }
            }
        }

        private void OnCraftCompleteSuccess(int? outfitLevelId, CharacterOutfit characterOutfit)
        {
            Blueprint blueprint = _designSnapshot.Blueprints.FirstOrDefault(b => b.OutfitLevelId == outfitLevelId);

            if (blueprint != null)
            {
                BlueprintMarketItem blueprintMarketItem = new BlueprintMarketItem(blueprint.Id, blueprint.OutfitLevel);
                _signalBus.Fire(new Signals.OutfitCraftFinishSignal {BlueprintMarketItem = blueprintMarketItem});
            }
            
            _completingCraft.Remove(outfitLevelId);
            
            WindowPresenter curWidow = _viewManager.GetLayerById(ViewLayers.ScreenLayer).CurrentWindow;
            // Over a level-up or battle reward screen the popup is queued instead of opened, with
            // at most one queued entry for this popup type.
            if (curWidow is LevelupRewardPresenter || curWidow is BattleRewardPresenter)
            {
                if (!_viewFacade.PopupsQueue.ContainsKey(typeof(CraftOutfitCompletePopup)))
                   _viewFacade.PopupsQueue.Add(typeof(CraftOutfitCompletePopup), new CraftOutfitPopupModel(characterOutfit.Id, characterOutfit.Level));
            }
            else
            {
                // In the workshop with the outfits view inactive, no popup is shown or queued.
                if (curWidow is WorkshopPresenter workshopPresenter && !workshopPresenter.OutfitsPresenter.isActiveAndEnabled)
                    return;
                _viewFacade.OpenPopup<CraftOutfitCompletePopup>(new CraftOutfitPopupModel(characterOutfit.Id, characterOutfit.Level));
            }
        }

        private void OnCraftCompleteFail()
        {
        }

        private void OnGetInProgressFail()
        {
            Observable.Timer(TimeSpan.FromSeconds(2f))
                      .Subscribe((t) =>
                       {
                           _craftService.GetInProgress(OnGetInProgress, OnGetInProgressFail);
                       })
                      .AddTo(_disposables);
        }

        private void SetSubscriberStatus(bool status)
        {
            if (status)
            {
                if (!_isSubscribe)
                    Observable.Repeat(Observable.Timer(TimeSpan.FromSeconds(1d))).Subscribe(CheckOutfitsInProgress).AddTo(_disposables);
            }
            else
            {
                // Clearing disposes the poll and any pending GetInProgress retry, and the
                // composite stays usable for a later subscription.
                _disposables.Clear();
            }

            _isSubscribe = status;
        }

        private void OnGetInProgress()
        {
            SetSubscriberStatus(_lobbyProfileModel.OutfitsInProgress.Count != 0);
        }
    }
}
