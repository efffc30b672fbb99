/*
 * Builds the lobby's top bar from injected profile, wallet and design data. Each counter follows
 * an observable value through Show, each button fills the shared info view, and the info view's
 * shop link is passed on as a signal. OnStart subscribes everything and applies pending rewards.
 * It then hooks the screen layer, so every view added there re-evaluates the back button and, once
 * the lobby is current again, applies rewards once more. OnDestroy undoes the same hooks. The null
 * check skips the layer when OnStart never assigned it.
 */
using System;
using Design.Model.Enums;
using Design.Model.Extensions;
using JetBrains.Annotations;
using NORLAVEX.Core.ZenjectUi;
using NORLAVEX.Core.ZenjectUi.Layers;
using NORLAVEX.Core.ZenjectUi.Presenters;
using NORLAVEX.DesignModel;
using NORLAVEX.Lobby.Profile;
using NORLAVEX.Lobby.Signals;
using UniRx;
using UnityEngine.UI;
using Zenject;

namespace NORLAVEX.Lobby.Screens.HUD
{
    /// <summary>
    /// The lobby's top bar: level and XP, soft and hard currency and tokens, each a button that
    /// explains it in the info view, and the back button that returns from another screen to the
    /// lobby. On opening it applies the rewards taken since it was last shown, so the counters
    /// count up to the new values.
    /// </summary>
    public sealed class LobbyHudPresenter : WindowPresenter
    {
        [Inject, UsedImplicitly] private readonly ILobbyProfileModel _lobbyProfile;
        [Inject, UsedImplicitly] private readonly IWalletModel _wallet;
        [Inject, UsedImplicitly] private readonly IDesignSnapshot _designSnapshot;
        [Inject, UsedImplicitly] private readonly IRewardApplier _rewardApplier;
        [Inject, UsedImplicitly] private readonly IViewManager _viewManager;
        [Inject, UsedImplicitly] private readonly SignalBus _signalBus;

        private Button _levelButton;
        private Button _softCurrencyButton;
        private Button _hardCurrencyButton;
        private Button _tokenCurrencyButton;
        private Button _backButton;

        private LevelInfoView _levelInfoView;
        private AnimatedText _softCurrencyView;
        private HardCurrencyInfoView _hardCurrencyView;
        private AnimatedText _tokensView;
        private LobbyHudInfoView _infoView;

        private ViewLayer _screenLayer;
        private readonly CompositeDisposable _disposables = new CompositeDisposable();

        public Button LevelButton => _levelButton;
        public Button SoftCurrencyButton => _softCurrencyButton;
        public Button HardCurrencyButton => _hardCurrencyButton;
        public Button TokenCurrencyButton => _tokenCurrencyButton;
        public Button BackButton => _backButton;

        public override void BindComponents()
        {
            base.BindComponents();
            BindComponent("LevelButton", out _levelButton);
            // Each child object carries both a button and its counter view, so each name is bound
            // twice with different component types.
            BindComponent("LevelButton", out _levelInfoView);
            BindComponent("SoftCurrencyButton", out _softCurrencyButton);
            BindComponent("SoftCurrencyButton", out _softCurrencyView);
            BindComponent("HardCurrencyButton", out _hardCurrencyButton);
            BindComponent("HardCurrencyButton", out _hardCurrencyView);
            BindComponent("TokenCurrencyButton", out _tokenCurrencyButton);
            BindComponent("TokenCurrencyButton", out _tokensView);
            BindComponent("BackButton", out _backButton);
            BindComponent("InfoView", out _infoView);
        }

        protected override void OnStart()
        {
            base.OnStart();
            _infoView.Hide();

            // The first value of each counter is shown at once; later changes count up.
            Show(_lobbyProfile.Xp, _levelInfoView);
            Show(_wallet.Soft, _softCurrencyView);
            Show(_wallet.Hard, _hardCurrencyView);
            Show(_lobbyProfile.Tokens, _tokensView);
            // Runs after the counters are subscribed, so any values it changes reach them as later
            // emissions and animate.
            _rewardApplier.CheckRewards();

            _levelButton.onClick.AddListener(OnLevelClick);
            _softCurrencyButton.onClick.AddListener(OnSoftCurrencyClick);
            _hardCurrencyButton.onClick.AddListener(OnHardCurrencyClick);
            _tokenCurrencyButton.onClick.AddListener(OnTokensClick);
            _backButton.onClick.AddListener(OnBackClick);
            _infoView.OnToClick += OnInfoToClick;

            _screenLayer = _viewManager.GetLayerById(ViewLayers.ScreenLayer);
            // Every view added to the screen layer re-runs the check. The direct call below sets
            // the button for whatever is on screen at start.
            _screenLayer.OnAddViewAction += UpdateBackButton;
            UpdateBackButton();
        }

        protected override void OnDestroy()
        {
            _levelButton.onClick.RemoveListener(OnLevelClick);
            _softCurrencyButton.onClick.RemoveListener(OnSoftCurrencyClick);
            _hardCurrencyButton.onClick.RemoveListener(OnHardCurrencyClick);
            _tokenCurrencyButton.onClick.RemoveListener(OnTokensClick);
            _backButton.onClick.RemoveListener(OnBackClick);
            _infoView.OnToClick -= OnInfoToClick;
            if (_screenLayer != null)
            {
                _screenLayer.OnAddViewAction -= UpdateBackButton;
            }

            _disposables.Dispose();
            base.OnDestroy();
        }

        /// <summary>
        /// The first flag is captured per call, so each counter has its own. The first emission is
        /// applied without animation and every later one with it. Subscriptions go into
        /// _disposables and end in OnDestroy.
        /// </summary>
        private void Show(IObservable<int> value, AnimatedInfoView view)
        {
            var first = true;
            value.Subscribe(v =>
            {
                view.UpdateValue(v, !first);
                first = false;
            }).AddTo(_disposables);
        }

        /// <summary>
        /// The back button is there only while another screen covers the lobby; back on the lobby, the
        /// rewards taken meanwhile (a reward screen, the daily bonus) are applied.
        /// </summary>
        private void UpdateBackButton()
        {
            // Only the current window's type is checked; any presenter other than the lobby counts
            // as away from it.
            var inLobby = _screenLayer.CurrentWindow is LobbyPresenter;
            _backButton.gameObject.SetActive(!inLobby);
            if (inLobby)
            {
                _rewardApplier.CheckRewards();
            }
        }

        private void OnLevelClick()
        {
            var xp = _lobbyProfile.Xp.Value;
            // Example: if GetLevelupByXp gives a level with AccumulativeXp 100 and the next
            // level's is 250, then 180 XP is shown as 80 of 150.
            var levelup = _designSnapshot.Levelups.GetLevelupByXp(xp);
            var next = _designSnapshot.Levelups.Find(l => l.Level == levelup.Level + 1);
            // Without a next level (the top level) the span passed is 0 and the last argument is
            // true.
            _infoView.ShowLevel(xp - levelup.AccumulativeXp, next == null ? 0 : next.AccumulativeXp - levelup.AccumulativeXp, next == null);
        }

        private void OnSoftCurrencyClick()
        {
            _infoView.ShowCurrency(Currency.Soft);
        }

        private void OnHardCurrencyClick()
        {
            _infoView.ShowCurrency(Currency.Hard);
        }

        private void OnTokensClick()
        {
            _infoView.ShowTokens();
        }

        private void OnInfoToClick(Currency currency)
        {
            // The info view reports which currency it was showing; opening the shop is left to
            // whatever handles the signal.
            _signalBus.Fire(new OpenCurrencyShopSignal {Currency = currency});
        }

        private void OnBackClick()
        {
            _signalBus.Fire(new ButtonClickSignal {ButtonName = "LobbyHudBack"});
            // Fires the click signal first, then sets the lobby as the screen layer's view.
            ViewFacade.SetView<LobbyPresenter>(ViewLayers.ScreenLayer);
        }
    }
}
