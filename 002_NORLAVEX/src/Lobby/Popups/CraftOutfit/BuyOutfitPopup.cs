/*
 * Shows a purchase popup for instantly buying a crafted outfit from a workshop blueprint, and runs
 * the purchase through the market service. OnInit reads the blueprint passed as Data, closes at
 * once if that outfit level is already being crafted, and otherwise fills in the icon, name, price
 * button and stats. A click checks the wallet, builds a blueprint market item flagged as a
 * buy-craft and hands it to Craft. Craft closes the popup and, once the market service reports
 * success, fires the craft signals and opens a follow-up popup. Listeners and subscriptions added
 * in OnStart are removed in OnDestroy.
 */
using System;
using System.Linq;
using DG.Tweening;
using JetBrains.Annotations;
using SolmeVex.Audio;
using NORLAVEX.Core.ZenjectUi.Layers;
using NORLAVEX.Core.ZenjectUi.Presenters;
using NORLAVEX.Factory;
using NORLAVEX.Lobby.Market;
using NORLAVEX.Lobby.Market.Items;
using NORLAVEX.Lobby.Popups.BuyMaterials;
using NORLAVEX.Lobby.Profile;
using NORLAVEX.Lobby.Screens.Character.Outfit;
using NORLAVEX.Lobby.Screens.Workshop;
using NORLAVEX.Lobby.Signals;
using NORLAVEX.UI.Game;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace NORLAVEX.Lobby.Popups.CraftOutfit
{
    public class BuyOutfitPopup : WindowPresenter<WorkshopItemModel>
    {
        [Inject, UsedImplicitly] private readonly ILobbyProfileModel _lobbyProfileModel;
        [Inject, UsedImplicitly] private readonly LobbyMarketService _marketService;
        [Inject, UsedImplicitly] private readonly IWalletModel _walletModel;
        [Inject, UsedImplicitly] private readonly IIconFactory _iconFactory;
        [Inject, UsedImplicitly] private readonly SignalBus _signalBus;

        private Image _outfitImage;
        private SmartLocalization.Scripts.uGUI.LocalizedTextMeshPro _outfitName;

        private OutfitStats _outfitStats;

        private CurrencyButton _buyButton;

        /// <summary>
        /// Copy of Data taken in OnInit so that the click handler and the purchase callback read
        /// the same blueprint.
        /// </summary>
        private WorkshopItemModel _workshopItemModel;
        /// <summary>
        /// Instant-craft price from the blueprint; it is shown on the button, checked against the
        /// wallet, and sent with both the market item and the finish signal.
        /// </summary>
        private Design.Model.Complex.Price _buyOutfitPrice;

        public CurrencyButton BuyButton => _buyButton;

        public override void BindComponents()
        {
            BindComponent("OutfitPart/Outfit/Img", out _outfitImage);
            BindComponent("OutfitNameText", out _outfitName);
            BindComponent("BuyButton", out _buyButton);
            BindComponent("OutfitPart/OutfitStats", out _outfitStats);
        }

        protected override void OnInit()
        {
            base.OnInit();

            _workshopItemModel = Data;

            // Looks for an active craft of the same outfit level; FirstOrDefault yields null when
            // there is none.
            OutfitInProgress outfitInProgress = _lobbyProfileModel.OutfitsInProgress.FirstOrDefault(
                progress => progress.OutfitLevelId == _workshopItemModel.Blueprint.OutfitLevelId);

            if (outfitInProgress != null)
            {
                // Closing here skips all view setup, so the popup never offers to buy an outfit
                // level that is already crafting.
                Close();
                return;
            }

            _outfitImage.sprite = _iconFactory.CreateIcon(IconType.Outfit,
                _workshopItemModel.Blueprint.OutfitLevel.Outfit.AssetName);
            _outfitName.UpdateValue(_workshopItemModel.Blueprint.GetLocalizationField());

            _buyOutfitPrice = _workshopItemModel.Blueprint.InstantCraftPrice;
            _buyButton.SetPrice(_buyOutfitPrice);

            SetStats();
        }

        protected override void OnStart()
        {
            _buyButton.Button.onClick.AddListener(OnBuyOutfitClick);

            // Any craft start or finish closes this popup, so it does not stay open over a changed
            // crafting state.
            _signalBus.Subscribe<OutfitCraftBeginSignal>(Close);
            _signalBus.Subscribe<OutfitCraftFinishSignal>(Close);
        }

        protected override void OnDestroy()
        {
            _buyButton.Button.onClick.RemoveListener(OnBuyOutfitClick);

            // TryUnsubscribe, unlike Unsubscribe, does not throw if the handler was never
            // subscribed.
            _signalBus.TryUnsubscribe<OutfitCraftBeginSignal>(Close);
            _signalBus.TryUnsubscribe<OutfitCraftFinishSignal>(Close);

            base.OnDestroy();
        }

        private void SetStats()
        {
            var bonus = _workshopItemModel.Blueprint.OutfitLevel.UpgradeInfluences;
            // Stats are only initialised when the level defines upgrade influences; otherwise the
            // stats view keeps its bound state.
            if (bonus != null)
            {
                _outfitStats.Init(bonus);
                _outfitStats.SetStatsValue(
                    new OutfitModel(_workshopItemModel.Blueprint.OutfitLevel.Outfit.Id,
                        _workshopItemModel.Blueprint.OutfitLevel.Level));
            }
        }

        private void OnBuyOutfitClick()
        {
            // Without enough currency the popup stays open, and a NotEnoughMoneySignal carrying
            // the price is fired instead of buying.
            if (!_walletModel.IsEnoughCurrency(_buyOutfitPrice))
            {
                _signalBus.Fire(new NotEnoughMoneySignal { Price = _buyOutfitPrice });
                return;
            }

            var marketItem =
                new BlueprintMarketItem(
                    _workshopItemModel.Blueprint.Id,
                    _workshopItemModel.Blueprint.OutfitLevel, _buyOutfitPrice) {IsBuyCraft = true};
            // A direct buy involves no materials, so null goes to Craft and on into the begin
            // signal.
            Craft(marketItem, null);
        }

        private void Craft([NotNull] BlueprintMarketItem marketItem, BuyMaterialsModel buyMaterialsModel)
        {
            // The popup closes before the purchase request, so the callback below runs after this
            // view has closed and relies on captured values and the signal bus.
            Close();
            _marketService.Buy(marketItem,
                notUsed =>
                {
                    // Force crafts skip the start sound and the begin signal; other crafts play
                    // the instant or timed start sound first.
                    if (!marketItem.IsForceCraft)
                    {
                        AudioManager.Play(marketItem.IsInstantCraft
                                ? "crafting_outfit_start_instant"
                                : "crafting_outfit_start_timed"
                        );


                        _signalBus.Fire(new OutfitCraftBeginSignal
                        {
                            BlueprintMarketItem = marketItem,
                            BuyMaterialsModel = buyMaterialsModel
                        });
                    }

                    // Items built by this popup have IsBuyCraft set, so a purchase started here
                    // fires the finish signal with the popup's price.
                    if (marketItem.IsForceCraft || marketItem.IsInstantCraft || marketItem.IsBuyCraft)
                    {
                        _signalBus.Fire(new OutfitCraftFinishSignal {BlueprintMarketItem = marketItem, Price = _buyOutfitPrice});
                        // The completion popup opens only when the value returned by the market
                        // service is a BlueprintMarketItem, and it uses that item's outfit id and
                        // level.
                        if (notUsed is BlueprintMarketItem item)
                        {
                            ViewFacade.SetView<CraftOutfitCompletePopup>(ViewLayers.PopupLayer,
                                new CraftOutfitPopupModel(item.OutfitLevel.OutfitId, item.OutfitLevel.Level));
                        }
                    }
                    else
                    {
                        // Shows the first entry of OutfitsInProgress, so that list must not be
                        // empty on this path.
                        ViewFacade.SetView<FinishPreviousCraftingPopup>(ViewLayers.PopupLayer, _lobbyProfileModel.OutfitsInProgress[0]);
                    }
                }, null);
        }
    }
}
