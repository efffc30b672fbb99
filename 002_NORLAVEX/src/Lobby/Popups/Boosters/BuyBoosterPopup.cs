/*
 * Popup presenter whose prices follow a quantity stepper. Each stepper change stores the new
 * quantity and recomputes both button prices. A buy click builds a BoosterMarketItem from the
 * booster and the current quantity, hands it to the market service and closes in the success
 * callback. Components are bound by child name and filled in OnInit. Handlers are attached in
 * OnStart and detached in OnDestroy.
 */
using Design.Model.Complex;
using Design.Model.Enums;
using JetBrains.Annotations;
using NORLAVEX.Core.Market;
using NORLAVEX.Core.ZenjectUi.Presenters;
using NORLAVEX.Factory;
using NORLAVEX.Lobby.Market.Items;
using NORLAVEX.Lobby.Screens.Workshop.Boosters;
using NORLAVEX.UI.Game;
using SmartLocalization.Scripts.uGUI;
using UnityEngine.UI;
using Zenject;

namespace NORLAVEX.Lobby.Popups.Boosters
{
    /// <summary>
    /// Sells a chosen quantity of one booster for soft or hard currency, at the quality's unit price
    /// times the quantity; closes once bought.
    /// </summary>
    public class BuyBoosterPopup : WindowPresenter<BuyBoosterPopupViewModel>
    {
        [Inject, UsedImplicitly] private readonly IMarketService _marketService;
        [Inject, UsedImplicitly] private readonly IIconFactory _iconFactory;

        private Image _icon;
        private LocalizedTextMeshPro _name;
        private StatsBonusBar _statsBonusBar;
        private BoosterQuantityStepper _quantityStepper;
        private CurrencyButton _softBuyButton;
        private CurrencyButton _hardBuyButton;

        /// <summary>
        /// Starts at 1, so the prices OnInit shows first are unit prices. Each stepper change
        /// overwrites it.
        /// </summary>
        private int _quantity = 1;

        public override void BindComponents()
        {
            base.BindComponents();
            BindComponent("Icon", out _icon);
            BindComponent("Name", out _name);
            BindComponent("StatsBonusBar", out _statsBonusBar);
            BindComponent("QuantityStepper", out _quantityStepper);
            BindComponent("SoftBuyButton", out _softBuyButton);
            BindComponent("HardBuyButton", out _hardBuyButton);
        }

        protected override void OnInit()
        {
            base.OnInit();
            // QualityModel supplies the icon asset, the localized name, the stat bonuses and both
            // unit prices.
            var quality = Data.Booster.QualityModel;
            _icon.sprite = _iconFactory.CreateIcon(IconType.Booster, quality.Booster.AssetName);
            _name.UpdateValue(quality.Booster.GetLocalizationField(LocalizationField.Name));
            _statsBonusBar.Init(quality.UpgradeInfluences);
            UpdatePrices(_quantity);
        }

        protected override void OnStart()
        {
            base.OnStart();
            // The stepper passes the new quantity, which UpdatePrices stores before pricing.
            _quantityStepper.ValueChanged += UpdatePrices;
            _softBuyButton.Button.onClick.AddListener(OnSoftBuyClick);
            _hardBuyButton.Button.onClick.AddListener(OnHardBuyClick);
        }

        protected override void OnDestroy()
        {
            _quantityStepper.ValueChanged -= UpdatePrices;
            _softBuyButton.Button.onClick.RemoveListener(OnSoftBuyClick);
            _hardBuyButton.Button.onClick.RemoveListener(OnHardBuyClick);
            base.OnDestroy();
        }

        private void UpdatePrices(int quantity)
        {
            // Stored first because GetPrice reads _quantity, not this argument.
            _quantity = quantity;
            _softBuyButton.SetPrice(GetPrice(Currency.Soft));
            _hardBuyButton.SetPrice(GetPrice(Currency.Hard));
        }

        private void OnSoftBuyClick()
        {
            Buy(Currency.Soft);
        }

        private void OnHardBuyClick()
        {
            Buy(Currency.Hard);
        }

        private void Buy(Currency currency)
        {
            var booster = Data.Booster;
            // The price is recomputed from the same _quantity, so it matches the amount on the
            // clicked button.
            var marketItem = new BoosterMarketItem(booster.DesignId, booster.Quality, _quantity, GetPrice(currency));
            // Only a success callback is passed, so on fail or cancel the popup stays open.
            _marketService.Buy(marketItem, result => Close());
        }

        private Price GetPrice(Currency currency)
        {
            var quality = Data.Booster.QualityModel;
            var unitPrice = currency == Currency.Soft ? quality.SoftPrice : quality.HardPrice;
            // The total is the unit price times the quantity: a unit soft price of 40 and a
            // quantity of 3 give 120 soft.
            return new Price {Currency = currency, Amount = unitPrice * _quantity};
        }
    }
}
