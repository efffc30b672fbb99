/*
 * Popup presenter for making a material in one of two ways. OnInit shows the icon, name, held
 * amount, both yields and both prices. It also builds a BuyMaterialsModel from the recipe's needs,
 * which subclasses can change by overriding InitRequiredMaterials. A click first checks storage
 * for the chosen yield, then the wallet for the price plus missing materials. Only then does it
 * send a MaterialMarketItem to the market service, firing MaterialCombinedSignal and closing on
 * success.
 */
using System.Collections.Generic;
using JetBrains.Annotations;
using NORLAVEX.Core.Market;
using NORLAVEX.Core.ZenjectUi.Presenters;
using NORLAVEX.Factory;
using NORLAVEX.Lobby.Market.Items;
using NORLAVEX.Lobby.Popups.BuyMaterials;
using NORLAVEX.Lobby.Popups.PromoCode;
using NORLAVEX.Lobby.Profile;
using NORLAVEX.Lobby.Screens.Workshop.Materials;
using NORLAVEX.Lobby.Services;
using NORLAVEX.Lobby.Signals;
using NORLAVEX.UI.Game;
using SmartLocalization.Scripts.uGUI;
using TMPro;
using UnityEngine.UI;
using Zenject;

namespace NORLAVEX.Lobby.Popups.CombineMaterial
{
    /// <summary>
    /// Makes a material: the general way (general price, general amount) or the premium way
    /// (premium price, premium amount). Materials the recipe lacks are bought with it; a full
    /// storage stops it. Closes once made.
    /// </summary>
    public class CreateMaterialPopup : WindowPresenter<CreateMaterialPopupModel>
    {
        [Inject, UsedImplicitly] private readonly IMarketService _marketService;
        [Inject, UsedImplicitly] private readonly IWalletModel _walletModel;
        [Inject, UsedImplicitly] private readonly IIconFactory _iconFactory;
        [Inject, UsedImplicitly] private readonly SignalBus _signalBus;
        /// <summary>
        /// Protected so subclasses overriding InitRequiredMaterials can query it.
        /// </summary>
        [Inject, UsedImplicitly] protected readonly MaterialService MaterialService;

        private Image _materialImage;
        private LocalizedTextMeshPro _materialName;
        private TextMeshProUGUI _amount;
        private TextMeshProUGUI _generalAmount;
        private TextMeshProUGUI _premiumAmount;
        private CurrencyButton _generalButton;
        private CurrencyButton _premiumButton;

        /// <summary>
        /// Built once in OnInit. It keeps only the materials still to buy and their total, and both
        /// buttons use it.
        /// </summary>
        private BuyMaterialsModel _buyMaterialsModel;

        /// <summary>
        /// Read-only access to the general button for code outside the popup.
        /// </summary>
        public CurrencyButton GeneralButton => _generalButton;

        public override void BindComponents()
        {
            BindComponent("Material/Img", out _materialImage);
            BindComponent("MaterialNameText", out _materialName);
            BindComponent("Material/Amount", out _amount);
            BindComponent("GeneralButton", out _generalButton);
            BindComponent("GeneralButton/Amount", out _generalAmount);
            BindComponent("PremiumButton", out _premiumButton);
            BindComponent("PremiumButton/Amount", out _premiumAmount);
        }

        protected override void OnInit()
        {
            base.OnInit();
            var itemModel = Data.MaterialItemModel;
            var material = itemModel.MaterialModel;
            _materialImage.sprite = _iconFactory.CreateIcon(IconType.Material, material.AssetName);
            _materialName.UpdateValue(material.GetLocalizationField());
            // Shows the held amount over the stack limit, such as "7 / 20".
            _amount.text = $"{itemModel.Amount} / {material.StackLimit}";
            _generalAmount.text = $"x{material.GeneralCombineAmount}";
            _premiumAmount.text = $"x{material.PremiumCombineAmount}";
            _generalButton.SetPrice(material.GeneralCombinePrice);
            _premiumButton.SetPrice(material.PremiumCombinePrice);
            // Needs are read once, so both buttons check against the holdings from when the popup
            // opened.
            _buyMaterialsModel = new BuyMaterialsModel(InitRequiredMaterials());
        }

        protected override void OnStart()
        {
            base.OnStart();
            _generalButton.Button.onClick.AddListener(OnGeneralClick);
            _premiumButton.Button.onClick.AddListener(OnPremiumClick);
        }

        protected override void OnDestroy()
        {
            _generalButton.Button.onClick.RemoveListener(OnGeneralClick);
            _premiumButton.Button.onClick.RemoveListener(OnPremiumClick);
            base.OnDestroy();
        }

        /// <summary>
        /// The materials the recipe takes, held against required.
        /// </summary>
        protected virtual List<MaterialItemModel> InitRequiredMaterials()
        {
            return MaterialService.GetRequiredMaterials(Data.MaterialItemModel.MaterialModel.RequiredMaterials);
        }

        private void OnGeneralClick()
        {
            Combine(false);
        }

        private void OnPremiumClick()
        {
            Combine(true);
        }

        private void Combine(bool premium)
        {
            var material = Data.MaterialItemModel.MaterialModel;
            var amount = premium ? material.PremiumCombineAmount : material.GeneralCombineAmount;
            // Storage is checked against the yield of the chosen way. If it doesn't fit, a warning
            // popup opens and nothing is bought.
            if (!MaterialService.HasStorageSpace(material.Id, amount))
            {
                ViewFacade.OpenPopup<PromoWarningPresenter>();
                return;
            }

            var price = premium ? material.PremiumCombinePrice : material.GeneralCombinePrice;
            // A combine price of 50 soft with 30 soft of missing materials means the wallet must
            // hold 80. Otherwise NotEnoughMoneySignal gets that 80 price.
            var unpaidPrice = _buyMaterialsModel.GetUnpaidPrice(_walletModel, price);
            if (unpaidPrice != null)
            {
                _signalBus.Fire(new NotEnoughMoneySignal {Price = unpaidPrice});
                return;
            }

            // The materials total that passed the wallet check travels with the item next to the
            // combine price.
            var marketItem = new MaterialMarketItem(material.Id, price) {Instant = premium, MaterialsPrice = _buyMaterialsModel.Price};
            // Captured in a local so the signal carries the exact model the wallet check used.
            var buyMaterialsModel = _buyMaterialsModel;
            _marketService.Buy(marketItem, result =>
            {
                _signalBus.Fire(new MaterialCombinedSignal {MaterialMarketItem = marketItem, BuyMaterialsModel = buyMaterialsModel});
                Close();
            });
        }
    }
}
