/*
 * Binds the special offer UI parts passed in from outside, fills the title, price and countdown
 * from a SpecialOfferStatus, and buys the offer when the buy button is pressed. BindComponents
 * must run before UpdateStatus or UpdateTimer, since both write to the bound texts. Dispose
 * removes the button listener that BindComponents added. A successful or failed purchase opens the
 * matching result popup.
 */
using System;
using NORLAVEX.Core;
using Design.Model.Enums;
using NORLAVEX.Core.Market;
using NORLAVEX.Core.ZenjectUi.Signals;
using NORLAVEX.Lobby.Market.Items;
using NORLAVEX.Lobby.Screens.Shop.Domain;
using NORLAVEX.Lobby.Services.Stores;
using TMPro;
using UniRx;
using UnityEngine.UI;

namespace NORLAVEX.Lobby.Screens.Shop
{
    public class SpecialOfferHandler : IDisposable
    {
        private const string ExpirationCountdownPattern = "{0}d {1}h {2}m {3}s";

        private TMP_Text _expirationCountdown;
        private Button _buyButton;
        private TMP_Text _price;
        private TMP_Text _title;
        
        private readonly SpecialOfferStoreService _storeService;
        private readonly IMarketService _marketService;
        
        private readonly ViewFacade _viewFacade;

        private DateTime _expirationTimestamp;
        private TimeSpan _remainingTime;

        private int _lastMin;

        private SpecialOfferStatus _specialOfferStatus;

        public SpecialOfferHandler(SpecialOfferStoreService storeService, IMarketService marketService, ViewFacade viewFacade)
        {
            _viewFacade = viewFacade;
            _marketService = marketService;
            _storeService = storeService;
        }

        public void BindComponents(TMP_Text expirationCountdown, Button buyButton, TMP_Text price, TMP_Text title)
        {
            _expirationCountdown = expirationCountdown;
            _buyButton = buyButton;
            _price = price;
            _title = title;

            // The buy button is optional; without it, no listener is added and Dispose has nothing
            // to remove.
            if (_buyButton != null)
            {
                _buyButton.onClick.AddListener(OnBuyButtonClick);
            }
        }
        
        public void Dispose()
        {
            if (_buyButton != null)
            {
                _buyButton.onClick.RemoveListener(OnBuyButtonClick);
            }
        }
        
        public void UpdateStatus(SpecialOfferStatus status)
        {
            _specialOfferStatus = status;
            
            // A null status clears the stored offer, so later clicks do nothing, but the texts
            // keep their previous values.
            if (_specialOfferStatus == null)
            {
                return;
            }

            _expirationTimestamp = _specialOfferStatus.ExpirationTimestamp;
            
            _remainingTime = _expirationTimestamp - Core.TimerManager.CurrentTime;
            
            // The countdown text and title must be bound; only the price text may be missing.
            _expirationCountdown.gameObject.SetActive(true);
            
            _title.text = SmartLocalization.LanguageManager.Instance.
                    GetTextValue(_specialOfferStatus.Offer.GetLocalizationField(LocalizationField.Title));
            
            if (_price != null)
            {
                // Formats the segment's unified USD price with two decimals. For example, 4.99
                // gives "USD 4.99" and 5 gives "USD 5.00".
                _price.text = $"USD {_specialOfferStatus.Segment.UnifiedUsd:F2}";
            }
        }

        private void OnBuyButtonClick()
        {
            if (_specialOfferStatus == null)
            {
                return;
            }

            // The market item carries the status id, the offer id and the segment's product id.
            var marketItem = new SpecialOfferMarketItem(_specialOfferStatus.Id, _specialOfferStatus.Offer.Id, null, _specialOfferStatus.Segment.ProductId);
            _marketService.Buy(marketItem, OnBuySuccess, OnBuyFail);
        }
        
        private void OnBuySuccess(object obj)
        {
            _viewFacade.OpenPopup<PurchaseSuccessfulPopup>(null,true);
        }
        
        private void OnBuyFail(object obj)
        {
            _viewFacade.OpenPopup<PurchaseFailedPopup>(null, true);
        }
        
        public void UpdateTimer(TimeSpan timeLeft)
        {
            // For example, 1 day 2 h 3 min 4 s shows "1d 2h 3m 4s", with no zero padding.
            _expirationCountdown.text = string.Format(ExpirationCountdownPattern, timeLeft.Days, timeLeft.Hours, timeLeft.Minutes, timeLeft.Seconds);
        }
    }
}
