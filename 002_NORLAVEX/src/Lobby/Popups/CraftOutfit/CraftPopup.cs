/*
 * Popup presenter for crafting an outfit from a WorkshopItemModel's blueprint. OnInit shows the
 * outfit icon, name and level stats, lists the ingredients held against required, and sets the
 * craft time and both prices. A click checks the wallet against the chosen price plus missing
 * materials, then hands a BlueprintMarketItem to the market service. On success a sound plays and
 * OutfitCraftBeginSignal fires. An instant craft then also finishes and shows the completion
 * popup, while a timed craft shows the in-progress popup.
 */
using JetBrains.Annotations;
using SolmeVex.Audio;
using NORLAVEX.Battle.Settings;
using NORLAVEX.Core.Market;
using NORLAVEX.Core.ZenjectUi.Layers;
using NORLAVEX.Core.ZenjectUi.Presenters;
using NORLAVEX.Factory;
using NORLAVEX.Lobby.Market.Items;
using NORLAVEX.Lobby.Popups.BuyMaterials;
using NORLAVEX.Lobby.Profile;
using NORLAVEX.Lobby.Screens.Character.Outfit;
using NORLAVEX.Lobby.Screens.Workshop;
using NORLAVEX.Lobby.Screens.Workshop.Materials;
using NORLAVEX.Lobby.Services;
using NORLAVEX.Lobby.Signals;
using NORLAVEX.UI.Game;
using SmartLocalization.Scripts.uGUI;
using TMPro;
using UnityEngine.UI;
using Zenject;

namespace NORLAVEX.Lobby.Popups.CraftOutfit
{
    /// <summary>
    /// Crafts an outfit from its blueprint: timed for the general price or at once for the instant
    /// price. Missing materials are bought with it at their convert price.
    /// </summary>
    public class CraftPopup : WindowPresenter<WorkshopItemModel>
    {
        [Inject, UsedImplicitly] private readonly ILobbyProfileModel _lobbyProfileModel;
        [Inject, UsedImplicitly] private readonly IMarketService _marketService;
        [Inject, UsedImplicitly] private readonly IWalletModel _walletModel;
        [Inject, UsedImplicitly] private readonly IIconFactory _iconFactory;
        [Inject, UsedImplicitly] private readonly MaterialService _materialService;
        [Inject, UsedImplicitly] private readonly SignalBus _signalBus;

        private Image _outfitImage;
        private LocalizedTextMeshPro _outfitName;
        private OutfitStats _outfitStats;
        private RequiredMaterialsList _requiredMaterials;
        private TextMeshProUGUI _craftTime;
        private CurrencyButton _craftButton;
        private CurrencyButton _instantCraftButton;

        private BuyMaterialsModel _buyMaterialsModel;

        /// <summary>
        /// Read-only access to the timed craft button for code outside the popup.
        /// </summary>
        public CurrencyButton CraftButton => _craftButton;

        public override void BindComponents()
        {
            BindComponent("OutfitPart/Outfit/Img", out _outfitImage);
            BindComponent("OutfitNameText", out _outfitName);
            BindComponent("OutfitPart/OutfitStats", out _outfitStats);
            BindComponent("RequiredMaterials", out _requiredMaterials);
            BindComponent("CraftTimeText", out _craftTime);
            BindComponent("CraftButton", out _craftButton);
            BindComponent("InstantCraftButton", out _instantCraftButton);
        }

        protected override void OnInit()
        {
            base.OnInit();
            var blueprint = Data.Blueprint;
            _outfitImage.sprite = _iconFactory.CreateIcon(IconType.Outfit, blueprint.OutfitLevel.Outfit.AssetName);
            _outfitName.UpdateValue(blueprint.GetLocalizationField());
            _outfitStats.Init(blueprint.OutfitLevel.UpgradeInfluences);
            // Stat values are those of the blueprint's outfit at the blueprint's level.
            _outfitStats.SetStatsValue(new OutfitModel(blueprint.OutfitLevel.OutfitId, blueprint.OutfitLevel.Level));

            // One list feeds both the display and the purchase model, so what is shown and what is
            // checked agree.
            var materials = _materialService.GetRequiredMaterials(blueprint.Ingredients);
            _requiredMaterials.Init(materials);
            _buyMaterialsModel = new BuyMaterialsModel(materials);

            _craftTime.text = blueprint.CraftTime.GetFormatedTime();
            _craftButton.SetPrice(blueprint.GeneralCraftPrice);
            _instantCraftButton.SetPrice(blueprint.InstantCraftPrice);
        }

        protected override void OnStart()
        {
            base.OnStart();
            _craftButton.Button.onClick.AddListener(OnCraftClick);
            _instantCraftButton.Button.onClick.AddListener(OnInstantCraftClick);
        }

        protected override void OnDestroy()
        {
            _craftButton.Button.onClick.RemoveListener(OnCraftClick);
            _instantCraftButton.Button.onClick.RemoveListener(OnInstantCraftClick);
            base.OnDestroy();
        }

        private void OnCraftClick()
        {
            Craft(false);
        }

        private void OnInstantCraftClick()
        {
            Craft(true);
        }

        /// <summary>
        /// Closes first, then buys; the callback uses only the signal bus, the view facade and
        /// captured values.
        /// </summary>
        private void Craft(bool instant)
        {
            var blueprint = Data.Blueprint;
            var price = instant ? blueprint.InstantCraftPrice : blueprint.GeneralCraftPrice;
            // When the craft price and the materials share a currency their sum must be
            // affordable: 100 hard plus 20 hard needs 120. In different currencies each is checked
            // alone.
            var unpaidPrice = _buyMaterialsModel.GetUnpaidPrice(_walletModel, price);
            if (unpaidPrice != null)
            {
                _signalBus.Fire(new NotEnoughMoneySignal {Price = unpaidPrice});
                return;
            }

            // The item records the mode and the materials cost, so the craft signals tell what was
            // paid.
            var marketItem = new BlueprintMarketItem(blueprint.Id, blueprint.OutfitLevel, price)
            {
                IsInstantCraft = instant,
                MaterialsPrice = _buyMaterialsModel.Price
            };
            var buyMaterialsModel = _buyMaterialsModel;
            Close();
            _marketService.Buy(marketItem, result =>
            {
                AudioManager.Play(instant ? "crafting_outfit_start_instant" : "crafting_outfit_start_timed");
                _signalBus.Fire(new OutfitCraftBeginSignal {BlueprintMarketItem = marketItem, BuyMaterialsModel = buyMaterialsModel});
                // An instant craft fires the finish signal right after the begin signal, with the
                // price paid. The completion popup then shows the outfit id and level.
                if (instant)
                {
                    _signalBus.Fire(new OutfitCraftFinishSignal {BlueprintMarketItem = marketItem, Price = price});
                    ViewFacade.SetView<CraftOutfitCompletePopup>(ViewLayers.PopupLayer,
                        new CraftOutfitPopupModel(marketItem.OutfitLevel.OutfitId, marketItem.OutfitLevel.Level));
                }
                else
                {
                    // Reads OutfitsInProgress when the callback runs, and index 0 requires at
                    // least one outfit in progress by then.
                    ViewFacade.SetView<FinishPreviousCraftingPopup>(ViewLayers.PopupLayer, _lobbyProfileModel.OutfitsInProgress[0]);
                }
            });
        }
    }
}
