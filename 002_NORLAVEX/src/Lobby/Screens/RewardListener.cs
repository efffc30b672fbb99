/*
 * Chooses which reward screen to show as rewards change, and returns to the lobby once they are
 * taken. On RewardUpdatedSignal it reads the current reward info and opens a level-up or battle
 * reward screen. It uses the service's WatchedRewardsList so each reward id opens at most once. On
 * RewardTakenSignal it opens the lobby screen and HUD when nothing is left to show. The watched
 * list is cleared when the reward count is zero or the lobby is already on screen.
 */
using System;
using JetBrains.Annotations;
using NORLAVEX.Core.ZenjectUi;
using NORLAVEX.Core.ZenjectUi.Layers;
using NORLAVEX.Core.ZenjectUi.Signals;
using NORLAVEX.Lobby.Screens.HUD;
using NORLAVEX.Lobby.Screens.Rewards;
using NORLAVEX.Lobby.Services;
using NORLAVEX.Lobby.Signals;
using UnityEngine;
using Zenject;

namespace NORLAVEX.Lobby.Screens
{
    public sealed class RewardListener : IInitializable, IDisposable
    {
        [Inject, UsedImplicitly]
        private readonly ViewFacade _viewFacade;

        [Inject, UsedImplicitly]
        private readonly ViewManager _viewManager;

        [Inject, UsedImplicitly]
        private readonly IRewardService _rewardService;

        [Inject, UsedImplicitly]
        private readonly SignalBus _signalBus;

        public void Initialize()
        {
            _signalBus.Subscribe<RewardUpdatedSignal>(OnRewardUpdated);
            _signalBus.Subscribe<RewardTakenSignal>(OnRewardTaken);
        }

        public void Dispose()
        {
            _signalBus.TryUnsubscribe<RewardUpdatedSignal>(OnRewardUpdated);
            _signalBus.TryUnsubscribe<RewardTakenSignal>(OnRewardTaken);
        }

        private void OnRewardUpdated()
        {
            if (_rewardService.RewardCount == 0)
            {
                _rewardService.WatchedRewardsList.Clear();
                return;
            }

            var rewardInfo = _rewardService.GetRewardInfo();
            SelectRewardView(rewardInfo);
        }

        private void SelectRewardView(UI.Domain.Rewards.IRewardInfo rewardInfo)
        {
            if (rewardInfo == null)
            {
                Debug.LogError("RewardInfo null");
                return;
            }

            // Because of && short-circuiting, the id is recorded here only for level-up rewards.
            // Other types are recorded by the last branch.
            if (rewardInfo is UI.Domain.Rewards.LevelupRewardInfo && IsCanViewReward(rewardInfo.Id))
            {
                _viewFacade.OpenScreen<LevelupRewardPresenter>(rewardInfo);
            }
            else if (rewardInfo is UI.Domain.Rewards.SecondBattleTutorialRewardInfo)
            {
                if(_rewardService.RewardCount > 1)
                {
                    UI.Domain.Rewards.IRewardInfo nextRewardInfo = _rewardService.GetNextRewardInfo();
                    SelectRewardView(nextRewardInfo);
                }
            }
            else if (IsCanViewReward(rewardInfo.Id))
            {
                _viewFacade.OpenScreen<BattleRewardPresenter>(rewardInfo);
            }
        }

        private void OnRewardTaken()
        {
            // When the lobby is already the current screen, only the watched list is reset.
            if (_viewManager.GetLayerById(ViewLayers.ScreenLayer).CurrentWindow is LobbyPresenter)
            {
                _rewardService.WatchedRewardsList.Clear();
                return;
            }

            if (_rewardService.RewardCount == 0)
            {
                _rewardService.WatchedRewardsList.Clear();
                _viewFacade.OpenScreen<LobbyPresenter>();
                _viewFacade.OpenView<LobbyHudPresenter>(ViewLayers.HudLayer);
            }
            else if (_rewardService.RewardCount == 1 && _rewardService.GetRewardInfo() is UI.Domain.Rewards.SecondBattleTutorialRewardInfo)
            {
                _viewFacade.OpenScreen<LobbyPresenter>();
                _viewFacade.OpenView<LobbyHudPresenter>(ViewLayers.HudLayer);
            }
        }

        /// <summary>
        /// Returns true only the first time an id is seen, and records it as a side effect, so any
        /// call counts as viewing.
        /// </summary>
        private bool IsCanViewReward(string id)
        {
            bool contains = _rewardService.WatchedRewardsList.Contains(id);
            if (!contains)
            {
                _rewardService.WatchedRewardsList.Add(id);
            }
            return !contains;
        }
    }
}
