/*
 * Decides when to show the special offer popup and keeps a countdown to the offer's expiry.
 * Initialize subscribes to status signals, asks the store service for the current status, restores
 * from PlayerPrefs when the popup was last shown, and starts a repeating check. Each check shows
 * the popup when allowed and the offer has an asset name. It then recalculates TimeLeft from the
 * expiration stored by the last status signal, and requests a fresh status once that time runs
 * out.
 */
using System;
using JetBrains.Annotations;
using NORLAVEX.Core;
using NORLAVEX.Core.Extensions;
using NORLAVEX.Core.ZenjectUi;
using NORLAVEX.Core.ZenjectUi.Factory;
using NORLAVEX.Core.ZenjectUi.Layers;
using NORLAVEX.Core.ZenjectUi.Presenters;
using NORLAVEX.Core.ZenjectUi.Signals;
using NORLAVEX.Lobby.Profile;
using NORLAVEX.Lobby.Screens.Shop.Domain;
using NORLAVEX.Lobby.Services.Stores;
using NORLAVEX.Lobby.Signals.Shop;
using UniRx;
using UnityEngine;
using Zenject;

namespace NORLAVEX.Lobby.Screens.Shop
{
    public class SpecialOfferChecker : IInitializable, IDisposable
    {
        [Inject, UsedImplicitly] private readonly ViewFacade _viewFacade;
        [Inject, UsedImplicitly] private readonly ViewManager _viewManager;
        [Inject, UsedImplicitly] private readonly SignalBus _signalBus;
        [Inject, UsedImplicitly] private readonly SpecialOfferStoreService _specialOfferStoreService;
        [Inject, UsedImplicitly] private ICharacterStatisticsModel _characterStatisticsModel;

        /// <summary>
        /// PlayerPrefs keys hold the server day and finished-battle count from the last popup.
        /// Together with EveryBattleShowSpecialOffer, they allow the popup once per server day
        /// unless more than five battles have passed since.
        /// </summary>
        private const string LastDayPrefs = "LastTimeShow";
        private const string BattlePrefs = "LastBattleCountShow";
        private const int EveryBattleShowSpecialOffer = 5;

        private const int CheckStatusInterval = 1;

        public TimeSpan TimeLeft { get; private set; }

        private CompositeDisposable _disposables;

        private DateTime _expirationTimestamp;
        private TimeSpan _remainingTime;
        private bool _alreadyPopUpShow = false;

        public void Initialize()
        {
            _disposables = new CompositeDisposable();

            _signalBus.Subscribe<SpecialOfferStatusUpdatedSignal>(OnStatusUpdated);
            _specialOfferStoreService.GetSpecialOfferStatus();
            LoadData();
            StartCheck();
        }

        public void Dispose()
        {
            _signalBus.TryUnsubscribe<SpecialOfferStatusUpdatedSignal>(OnStatusUpdated);

            _disposables.Clear();
        }

        private void LoadData()
        {
            // A missing day defaults to -1, which matches no day, so a first run allows the popup.
            // Only the day of the month is compared. For example, on the same day with 10 battles
            // saved, 16 finished gives 6 > 5 and allows the popup again, while 15 gives 5 and
            // keeps it suppressed.
            var lastDay = PlayerPrefs.GetInt(LastDayPrefs, -1);
            var lastBattleCount = PlayerPrefs.GetInt(BattlePrefs, 0);
            
            var serverDay = Core.TimerManager.ServerTime.Day;
            if (lastDay == serverDay) 
            {
                _alreadyPopUpShow = true;
                if (_characterStatisticsModel.BattleFinishedCount - lastBattleCount > EveryBattleShowSpecialOffer)
                {
                    _alreadyPopUpShow = false;
                }
            }
        }

        private void ShowPopUp()
        {
            var serverDay = Core.TimerManager.ServerTime.Day;
            // The day and battle count are saved before showing, so the limit also applies when
            // the popup is only queued.
            PlayerPrefs.SetInt(LastDayPrefs, serverDay);
            
            PlayerPrefs.SetInt(BattlePrefs, _characterStatisticsModel.BattleFinishedCount);
            
            PlayerPrefs.Save();
            
            // The popup opens at once only when the screen layer's current window is the lobby.
            // Otherwise its type is queued, after a check so that it is added at most once.
            if (_viewManager.GetLayerById(ViewLayers.ScreenLayer).CurrentWindow is LobbyPresenter)
            {
                _viewFacade.OpenPopup<SpecialOfferPopup>();
            }
            else
            {
                if (!_viewFacade.PopupsQueue.ContainsKey(typeof(SpecialOfferPopup)))
                {
                    _viewFacade.PopupsQueue.Add(typeof(SpecialOfferPopup), null);
                }
            }
            
            _alreadyPopUpShow = true;
        }

        private void OnStatusUpdated(SpecialOfferStatusUpdatedSignal specialOfferStatusUpdatedSignal)
        {
            UpdateStatus(specialOfferStatusUpdatedSignal.SpecialOfferStatus);
        }

        private void UpdateStatus(SpecialOfferStatus status)
        {
            // A null status keeps the previous expiration and remaining time.
            if (status == null)
            {
                return;
            }

            _expirationTimestamp = status.ExpirationTimestamp;
            
            _remainingTime = _expirationTimestamp - Core.TimerManager.CurrentTime;
        }
        
        private void StartCheck()
        {
            // The subscription is added to _disposables, so Dispose clearing that set stops the
            // checks.
            Observable
                .Repeat(Observable.Timer(TimeSpan.FromSeconds(CheckStatusInterval)))
                .Subscribe(t =>
                {
                    Update();
                })
                .AddTo(_disposables);
        }

        private void Update()
        {
            if (_specialOfferStoreService.SpecialOfferStatus == null)
            {
                return;
            }
            
            var isAssetNotEmpty = !string.IsNullOrEmpty(_specialOfferStoreService.SpecialOfferStatus.Offer.AssetName);
            
            if (_alreadyPopUpShow == false && isAssetNotEmpty)
            {
                ShowPopUp();
            }
            
            // A remaining time of zero or less skips the countdown, including the default before
            // any status arrives. After expiry, this keeps Update from requesting the status again
            // until a new signal sets a positive time.
            if (_remainingTime.Ticks <= 0L)
            {
                return;
            }
            
            _remainingTime = (_expirationTimestamp - Core.TimerManager.CurrentTime).Ceiling(TimeSpan.FromSeconds(CheckStatusInterval));

            if (_remainingTime.Ticks > 0L)
            {
                
                // Rebuilding from components keeps whole days, hours, minutes and seconds, so any
                // fraction of a second left after Ceiling is dropped.
                var hours = _remainingTime.Hours;
                var minutes = _remainingTime.Minutes;
                var day = _remainingTime.Days;
                var seconds = _remainingTime.Seconds;
                TimeLeft = new TimeSpan(day, hours, minutes, seconds);
                return;
            }
            
            TimeLeft = new TimeSpan(0L);
            
            _specialOfferStoreService.GetSpecialOfferStatus();
        }
    }
}
