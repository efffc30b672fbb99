/*
 * Shows a banner for the current special offer, with its icon, localized title and a countdown,
 * and opens the shop's special-offers section when tapped. BindComponents looks up child objects
 * by path and applies the current offer status right away. While enabled, the view listens for
 * status updates. UpdateStatus hides the container for a null status, or otherwise stores the
 * status and refills the icon and title. Update runs at most once per second of real time and,
 * while the banner is visible, either hides it when the offer is gone or refreshes the timer text.
 */
#region Using Declarations

using System;
using JetBrains.Annotations;
using SmartLocalization;
using NORLAVEX.Core.ZenjectUi.Presenters;
using NORLAVEX.Core.ZenjectUi.Signals;
using NORLAVEX.Factory;
using NORLAVEX.Lobby.Screens.Shop;
using NORLAVEX.Lobby.Screens.Shop.Domain;
using NORLAVEX.Lobby.Services.Stores;
using NORLAVEX.Lobby.Signals.Shop;
using UnityEngine;
using UnityEngine.UI;
using Zenject;
using Time = UnityEngine.Time;

#endregion

namespace NORLAVEX.Lobby.Screens
{
    public sealed class SpecialBannerContainer : ViewPresenter
    {
        private const string ExpirationCountdownPattern = "{0}d {1}h {2}m";
        private const float UpdateTime = 1f;

        [Inject, UsedImplicitly] private readonly ViewFacade _viewFacade;
        [Inject, UsedImplicitly] private readonly SpecialOfferStoreService _specialOfferStoreService;
        [Inject, UsedImplicitly] private readonly SignalBus _signalBus;
        [Inject, UsedImplicitly] private readonly IconFactory _iconFactory;
        [Inject, UsedImplicitly] private readonly SpecialOfferChecker _specialOfferChecker;

        private SpecialOfferStatus _specialOfferStatus;
        private Button _button;
        private Transform _container;
        private Image _image;
        private TMPro.TextMeshProUGUI _timerText;
        private TMPro.TextMeshProUGUI _nameText;
        private TimeSpan _currenTimeSpan;

        private float _nextUpdate;

        public override void BindComponents()
        {
            base.BindComponents();

            BindComponent("Container/Button", out _button);
            BindComponent("Container/TimerText", out _timerText);
            BindComponent("Container/NameText", out _nameText);
            BindComponent("Container/IconImage", out _image);
            BindComponent("Container", out _container);

            // Applying the status during binding makes the banner match the current offer before
            // any update signal arrives.
            UpdateStatus(_specialOfferStoreService.SpecialOfferStatus);
        }

        private void Hide()
        {
            _container.gameObject.SetActive(false);
        }

        private void Show()
        {
            // Reads _specialOfferStatus, so that field must be set first, as UpdateStatus does.
            _container.gameObject.SetActive(true);

            _image.sprite = _iconFactory.CreateShopIcon(_specialOfferStatus.Offer.BannerAssetName);

            var localizationField = _specialOfferStatus.Offer.GetLocalizationField(Design.Model.Enums.LocalizationField.Title);
            _nameText.text = LanguageManager.Instance.GetTextValue(localizationField);
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            // Status signals are received only between OnEnable and OnDisable. A change that
            // happens while the view is disabled is not applied by this handler.
            _signalBus.Subscribe<SpecialOfferStatusUpdatedSignal>(OnStatusUpdated);
            _button.onClick.AddListener(OnClickSpecialOffer);
        }

        protected override void OnDisable()
        {
            _button.onClick.RemoveListener(OnClickSpecialOffer);
            _signalBus.TryUnsubscribe<SpecialOfferStatusUpdatedSignal>(OnStatusUpdated);
            base.OnDisable();
        }

        [UsedImplicitly]
        private void Update()
        {
            // _nextUpdate starts at zero, so the first frame runs. realtimeSinceStartup ignores
            // Time.timeScale, so the countdown keeps ticking while the game is paused.
            if (_nextUpdate > Time.realtimeSinceStartup) return;

            _currenTimeSpan = _currenTimeSpan.Subtract(TimeSpan.FromSeconds(1f));
            _nextUpdate = Time.realtimeSinceStartup + UpdateTime;

            // A hidden banner skips all work. The null check hides the banner when the service has
            // dropped its status, even if no update signal has arrived.
            if (_container.gameObject.activeSelf)
            {
                if(_specialOfferStoreService.SpecialOfferStatus == null)
                {
                    Hide();
                    return;
                }
                UpdateTimer();
            }
        }

        private void UpdateTimer()
        {
            // The text is formatted as days.hours:minutes:seconds, so 1 day 2 h 3 min 4 s becomes
            // "01.02:03:04". Once no time is left, the last shown value stays on screen.
            if (_specialOfferChecker.TimeLeft.TotalSeconds > 0)
            {
                _timerText.text = _specialOfferChecker.TimeLeft.ToString("dd\\.hh\\:mm\\:ss");
            }
        }

        private void OnClickSpecialOffer()
        {
            _viewFacade.OpenScreen<ShopPresenter>(new ShopPresenterData { ActiveSection = ShopSection.SpecialOffers });
        }

        private void OnStatusUpdated(SpecialOfferStatusUpdatedSignal specialOfferStatusUpdatedSignal)
        {
            UpdateStatus(_specialOfferStoreService.SpecialOfferStatus);
        }

        private void UpdateStatus(SpecialOfferStatus specialOfferStatus)
        {
            if (specialOfferStatus == null)
            {
                Hide();
                return;
            }

            _specialOfferStatus = specialOfferStatus;
            Show();
        }
    }
}
