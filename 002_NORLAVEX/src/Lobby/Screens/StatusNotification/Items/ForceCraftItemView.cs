/*
 * Shows a running craft with its outfit icon, time left, a progress bar and a button to finish
 * early for a price that shrinks as time passes. OnApplyModel stores the notification and a
 * separate Price built from the blueprint's force price; UpdateData, run then and every frame,
 * rescales it. The force button, subscribed only while enabled, checks the wallet against the
 * current price and buys the blueprint with IsForceCraft set.
 */
using System;
using Design.Model.Complex;
using JetBrains.Annotations;
using NORLAVEX.Battle.Settings;
using NORLAVEX.Core;
using NORLAVEX.Core.Ui;
using NORLAVEX.Core.ZenjectUi.Signals;
using NORLAVEX.Factory;
using NORLAVEX.Lobby.Market;
using NORLAVEX.Lobby.Market.Items;
using NORLAVEX.Lobby.Popups.CraftOutfit;
using NORLAVEX.Lobby.Profile;
using NORLAVEX.Lobby.Screens.StatusNotification.Domain;
using NORLAVEX.Lobby.Signals;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace NORLAVEX.Lobby.Screens.StatusNotification.Items
{
    public sealed class ForceCraftItemView : NotificationItemView<ForceCraftNotification>
    {
        [Inject, UsedImplicitly] private IIconFactory _iconFactory;
        [Inject, UsedImplicitly] private LobbyMarketService _marketService;
        [Inject, UsedImplicitly] private IWalletModel _walletModel;
        [Inject, UsedImplicitly] private ViewFacade _viewFacade;
        [Inject, UsedImplicitly] private readonly SignalBus _signalBus;

        private Image _iconImage;
        private ProgressBar _progressBar;
        private TextMeshProUGUI _timerText;
        private Button _forceCraftButton;
        private TextMeshProUGUI _priceText;

        private ForceCraftNotification _model;
        private Price _forcePrice;

        public override void BindComponents()
        {
            base.BindComponents();
            BindComponent("Icon", out _iconImage);
            BindComponent("ProgressBar", out _progressBar);
            BindComponent("TimerText", out _timerText);
            BindComponent("ForceButton", out _forceCraftButton);
            BindComponent("ForceButton/Text", out _priceText);
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            _forceCraftButton.onClick.AddListener(OnForceCraft);
        }

        protected override void OnDisable()
        {
            _forceCraftButton.onClick.RemoveListener(OnForceCraft);
            base.OnDisable();
        }

        protected override void OnApplyModel(ForceCraftNotification model)
        {
            base.OnApplyModel(model);
            _model = model;
            _iconImage.sprite = _iconFactory.CreateIcon(IconType.Outfit, model.Blueprint.AssetName);
            // A new Price is built so the per-frame scaling writes into it, while the blueprint's
            // ForceCraftPrice stays the full base each frame scales from.
            _forcePrice = new Price
            {
                Amount = _model.Blueprint.ForceCraftPrice.Amount,
                Currency = _model.Blueprint.ForceCraftPrice.Currency
            };

            UpdateData();
        }

        private void OnForceCraft()
        {
            // Too little currency fires NotEnoughMoneySignal with the current scaled price and
            // sends no purchase.
            if (!_walletModel.IsEnoughCurrency(_forcePrice))
            {
                _signalBus.Fire(new NotEnoughMoneySignal
                {
                    Price = _forcePrice
                });
                return;
            }

            // Disabled before buying so a second click cannot start another purchase.
            _forceCraftButton.interactable = false;
            var marketItem = new BlueprintMarketItem(_model.Blueprint.Id, _model.Blueprint.OutfitLevel,
                _forcePrice) {IsForceCraft = true};
            _marketService.Buy(marketItem,
                success: o =>
                {
                    // On success the craft-finish signal fires first; the completion popup opens
                    // only when the returned object is a BlueprintMarketItem, using its outfit id
                    // and level.
                    _signalBus.Fire(new OutfitCraftFinishSignal {BlueprintMarketItem = marketItem, Price = _forcePrice});
                    
                    var blueprintMarketItem = o as BlueprintMarketItem;
                    if (blueprintMarketItem != null)
                    {
                        _viewFacade.OpenPopup<CraftOutfitCompletePopup>(
                            new CraftOutfitPopupModel(
                                blueprintMarketItem.OutfitLevel.OutfitId, 
                                blueprintMarketItem.OutfitLevel.Level));
                    }
                }
            );
        }

        [UsedImplicitly]
        private void Update()
        {
            // Update can run before any model is applied, so it waits for one.
            if (_model == null) return;
            UpdateData();
        }

        private void UpdateData()
        {
            var remainingTime = _model.EndTime - TimerManager.CurrentTime;
            _timerText.text = remainingTime.GetFormatedTime();
            // Progress is the share of craft time still left, floored at 0, and the bar shows its
            // complement: 150 s left of 600 s gives 25, so the bar shows 75; after EndTime it
            // shows 100.
            var progress = Mathf.Max(0, 100f * (float) remainingTime.TotalSeconds / (float) _model.Blueprint.CraftTime.TotalSeconds);
            _progressBar.SetValue(100f - progress);
            // The force price is the full price times the share left, rounded up: 10 with 150 of
            // 600 s left gives 2.5, shown as 3. Once time runs out the rate is zero or negative,
            // the amount drops to 0 or below and the button hides.
            var rate = remainingTime.TotalMilliseconds / _model.Blueprint.CraftTime.TotalMilliseconds;
            _forcePrice.Amount = Mathf.CeilToInt(System.Convert.ToSingle(_model.Blueprint.ForceCraftPrice.Amount * rate));
            _priceText.text = $"{_forcePrice.Amount}";
            _forceCraftButton.gameObject.SetActive(_forcePrice.Amount > 0);
        }
    }
}
