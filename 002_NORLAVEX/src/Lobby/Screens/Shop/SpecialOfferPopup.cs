/*
 * Popup for the current special offer, with a live countdown, a buy button and a button that opens
 * the shop at its special-offers section. BindComponents creates a SpecialOfferHandler and gives
 * it the countdown, buy button, price and title, then applies the store service's current status.
 * Awake subscribes to status-update signals and the buttons, and OnDestroy undoes all of this and
 * disposes the handler. Each frame the countdown is updated from SpecialOfferChecker, and the
 * popup closes itself when one second or less is left.
 */
using Design.Model.Enums;
using JetBrains.Annotations;
using SmartLocalization;
using NORLAVEX.Core.Market;
using NORLAVEX.Core.ZenjectUi.Presenters;
using NORLAVEX.Lobby.Services.Stores;
using NORLAVEX.Lobby.Signals.Shop;
using UnityEngine.UI;
using Zenject;
using NORLAVEX.Factory;
using TMPro;
using UnityEngine;

namespace NORLAVEX.Lobby.Screens.Shop
{
    public class SpecialOfferPopup : WindowPresenter
    {
        [UsedImplicitly, Inject]
        private readonly SpecialOfferStoreService _storeService;
        [UsedImplicitly, Inject]
        private readonly IMarketService _marketService;
        [UsedImplicitly, Inject]
        private readonly SignalBus _signalBus;
        [UsedImplicitly, Inject]
        private readonly IconFactory _iconFactory;
        [UsedImplicitly, Inject]
        private readonly SpecialOfferChecker _specialOfferChecker;
        
        private TMP_Text _expirationCountdown;
        private Button _buyButton;
        private Button _moreButton;
        private TMP_Text _price;
        private TMP_Text _title;
        private TMP_Text _descriptionText;
        private Image _image;

        /// <summary>
        /// Offer logic shared with SpecialOffersContainer: this class keeps the image and
        /// description, and the handler keeps the widgets passed to it.
        /// </summary>
        private SpecialOfferHandler _specialOfferHandler;

        public override void BindComponents()
        {
            base.BindComponents();

            BindComponent("ImageSpecialOffer", out _image);
            BindComponent("ExpirationCountdown", out _expirationCountdown);
            BindComponent("Title", out _title);
            BindComponent("BuyButton", out _buyButton);
            BindComponent("MoreButton", out _moreButton);
            BindComponent("Description", out _descriptionText);

            BindComponent("BuyButton/Price", out _price);

            // This uses injected services, so injection has to finish before BindComponents runs.
            _specialOfferHandler = new SpecialOfferHandler(_storeService, _marketService, ViewFacade);
            _specialOfferHandler.BindComponents(_expirationCountdown, _buyButton, _price, _title);

            // The current status is applied at bind time; a null status leaves the popup unfilled
            // until a signal arrives.
            UpdateStatus(_storeService.SpecialOfferStatus);
        }

        protected override void Awake()
        {
            base.Awake();
            
            _signalBus.Subscribe<SpecialOfferStatusUpdatedSignal>(OnStatusUpdated);

            // The buttons must already be bound when Awake runs, or these fields are still unset.
            _buyButton.onClick.AddListener(OnBuyButtonClick);
            _moreButton.onClick.AddListener(OnMoreButtonClick);
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();

            _specialOfferHandler.Dispose();

            _signalBus.TryUnsubscribe<SpecialOfferStatusUpdatedSignal>(OnStatusUpdated);

            _buyButton.onClick.RemoveListener(OnBuyButtonClick);
            _moreButton.onClick.RemoveListener(OnMoreButtonClick);
        }

        protected override void Update()
        {
            base.Update();

            _specialOfferHandler.UpdateTimer(_specialOfferChecker.TimeLeft);

            // With one second or less left the popup closes itself instead of showing an offer
            // that is about to expire.
            if (_specialOfferChecker.TimeLeft.TotalSeconds <= 1)
            {
                Close();
            }
        }

        private void OnBuyButtonClick()
        {
            // The buy button was also passed to the handler; this popup's own listener only closes
            // the window.
            Close();
        }
        
        private void OnMoreButtonClick()
        {
            // Opens the shop at its special-offers section, then closes the popup on top of it.
            ViewFacade.OpenScreen<ShopPresenter>(new ShopPresenterData {ActiveSection = ShopSection.SpecialOffers}, true);
            Close();
        }

        private void OnStatusUpdated(SpecialOfferStatusUpdatedSignal specialOfferStatusUpdatedSignal)
        {
            UpdateStatus(specialOfferStatusUpdatedSignal.SpecialOfferStatus);
        }

        private void UpdateStatus(Domain.SpecialOfferStatus specialOfferStatus)
        {
            // A null status means there is no current offer; the popup keeps what it last showed.
            if (specialOfferStatus is null)
            {
                return;
            }

            _specialOfferHandler.UpdateStatus(specialOfferStatus);

            _image.sprite = _iconFactory.CreateShopIcon(specialOfferStatus.Offer.AssetName);
            
            // The offer supplies the localization key of its description, and LanguageManager
            // turns that key into text for the current language.
            _descriptionText.text = LanguageManager.Instance.GetTextValue(specialOfferStatus.Offer.GetLocalizationField(LocalizationField.Description));
        }
    }
}
