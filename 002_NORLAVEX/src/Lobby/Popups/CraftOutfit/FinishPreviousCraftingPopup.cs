/*
 * Takes the craft in progress as its data, looks up the blueprint with the same OutfitLevelId, and
 * then keeps the timer, progress bar and force price current on every frame. The field _blueprint
 * doubles as the popup's live flag: it is null when no blueprint matched or once the craft came
 * due, and Update and OnForceClick do nothing while it is null. A force click checks the wallet
 * against the current price. Then it either signals a shortfall, or closes the popup and buys the
 * craft through the market service. On the purchase callback it signals the finish and opens the
 * completion popup.
 */
using System.Linq;
using Design.Model.Complex;
using Design.Model.Entity;
using JetBrains.Annotations;
using NORLAVEX.Battle.Settings;
using NORLAVEX.Core;
using NORLAVEX.Core.Market;
using NORLAVEX.Core.Ui;
using NORLAVEX.Core.ZenjectUi.Presenters;
using NORLAVEX.DesignModel;
using NORLAVEX.Factory;
using NORLAVEX.Lobby.Market.Items;
using NORLAVEX.Lobby.Profile;
using NORLAVEX.Lobby.Signals;
using NORLAVEX.UI.Game;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace NORLAVEX.Lobby.Popups.CraftOutfit
{
    /// <summary>
    /// The craft under way: its outfit, the time left, and a force finish whose price shrinks with
    /// the time left (the force price times the share of craft time left, rounded up). Closes when
    /// the craft is due.
    /// </summary>
    public class FinishPreviousCraftingPopup : WindowPresenter<OutfitInProgress>
    {
        [Inject, UsedImplicitly] private readonly IDesignSnapshot _designSnapshot;
        [Inject, UsedImplicitly] private readonly IMarketService _marketService;
        [Inject, UsedImplicitly] private readonly IWalletModel _walletModel;
        [Inject, UsedImplicitly] private readonly IIconFactory _iconFactory;
        [Inject, UsedImplicitly] private readonly SignalBus _signalBus;

        private Image _outfitImage;
        private TextMeshProUGUI _timerText;
        private ProgressBar _progressBar;
        private CurrencyButton _forceButton;

        private Blueprint _blueprint;
        private Price _forcePrice;

        public override void BindComponents()
        {
            BindComponent("Outfit/Img", out _outfitImage);
            BindComponent("TimerText", out _timerText);
            BindComponent("ProgressBar", out _progressBar);
            BindComponent("ForceButton", out _forceButton);
        }

        protected override void OnInit()
        {
            base.OnInit();
            // FirstOrDefault yields null when no blueprint has this OutfitLevelId, and the popup
            // then closes before any component is filled.
            _blueprint = _designSnapshot.Blueprints.FirstOrDefault(b => b.OutfitLevelId == Data.OutfitLevelId);
            if (_blueprint == null)
            {
                Close();
                return;
            }

            _outfitImage.sprite = _iconFactory.CreateIcon(IconType.Outfit, _blueprint.AssetName);
            // A separate Price object, so UpdateData can rewrite its Amount each frame while the
            // blueprint's ForceCraftPrice keeps the full price it scales from.
            _forcePrice = new Price {Amount = _blueprint.ForceCraftPrice.Amount, Currency = _blueprint.ForceCraftPrice.Currency};
            // Run once here so the first frame already shows the time and price, or closes at once
            // if the craft is already due.
            UpdateData();
        }

        protected override void OnStart()
        {
            base.OnStart();
            _forceButton.Button.onClick.AddListener(OnForceClick);
        }

        protected override void OnDestroy()
        {
            _forceButton.Button.onClick.RemoveListener(OnForceClick);
            base.OnDestroy();
        }

        protected override void Update()
        {
            base.Update();
            if (_blueprint != null)
            {
                UpdateData();
            }
        }

        private void UpdateData()
        {
            var remainingTime = Data.EndStamp - TimerManager.CurrentTime;
            // Zero or negative time left means the craft is due. Clearing _blueprint stops Update
            // and OnForceClick from acting after Close.
            if (remainingTime.Ticks <= 0)
            {
                _blueprint = null;
                Close();
                return;
            }

            _timerText.text = remainingTime.GetFormatedTime();
            // The share of the craft time still left. Example: a 60-minute craft with 15 minutes
            // left gives a rate of 0.25 and a bar at 75.
            var rate = remainingTime.TotalMilliseconds / _blueprint.CraftTime.TotalMilliseconds;
            _progressBar.SetValue(100f - Mathf.Max(0f, 100f * (float) rate));
            // With a full price of 40 and a rate of 0.25, the price is 10. With 1 minute left of
            // 60, 40 × 0.0167 ≈ 0.67 rounds up to 1, so the price stays at least 1 while any time
            // remains.
            _forcePrice.Amount = Mathf.CeilToInt(System.Convert.ToSingle(_blueprint.ForceCraftPrice.Amount * rate));
            _forceButton.SetPrice(_forcePrice);
        }

        private void OnForceClick()
        {
            if (_blueprint == null)
            {
                return;
            }

            // A copy taken at the click, so the amount that is checked, bought and signalled stays
            // the same if _forcePrice is rewritten later.
            var price = new Price {Amount = _forcePrice.Amount, Currency = _forcePrice.Currency};
            if (!_walletModel.IsEnoughCurrency(price))
            {
                _signalBus.Fire(new NotEnoughMoneySignal {Price = price});
                return;
            }

            var marketItem = new BlueprintMarketItem(_blueprint.Id, _blueprint.OutfitLevel, price) {IsForceCraft = true};
            // The popup closes before the purchase is answered. The callback relies only on
            // marketItem and price captured here, not on the popup's state.
            Close();
            _marketService.Buy(marketItem, result =>
            {
                // The result is not inspected. The finish signal and the completion popup follow
                // whatever result the market service calls back with.
                _signalBus.Fire(new OutfitCraftFinishSignal {BlueprintMarketItem = marketItem, Price = price});
                ViewFacade.OpenPopup<CraftOutfitCompletePopup>(
                    new CraftOutfitPopupModel(marketItem.OutfitLevel.OutfitId, marketItem.OutfitLevel.Level));
            });
        }
    }
}
