/*
 * One soft currency bundle card, bought with hard currency. Init fills the amount, hard currency
 * price, sticker and icon from the bundle. The buy button then sends a purchase to the market
 * service, and its success or failure callback opens the matching result popup.
 */
using Design.Model.Complex;
using Design.Model.Entity.Market;
using Design.Model.Enums;
using NORLAVEX.Core.Market;
using NORLAVEX.Core.ZenjectUi.Signals;
using NORLAVEX.Factory;
using NORLAVEX.Lobby.Market.Items;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace NORLAVEX.Lobby.Screens.Shop
{
    public class SoftCurrencyBundleItem : MonoBehaviour
    {
        [Inject] private readonly IMarketService _marketService;
        [Inject] private readonly ViewFacade _viewFacade;
        [Inject] private readonly IIconFactory _iconFactory;
        
        private SoftCurrencyBundle _bundle;
        
        [SerializeField] private Button _buyButton;
        [SerializeField] private TMP_Text _count;
        [SerializeField] private TMP_Text _price;
        [SerializeField] private Sticker _sticker;
        [SerializeField] private Image _image;
        
        /// <summary>
        /// Init must run before the first click, since OnClick reads _bundle. The icon name appends
        /// the bundle id, so Id 2 requests "softcur_pack2".
        /// </summary>
        public void Init(SoftCurrencyBundle bundle)
        {
            _bundle = bundle;

            _count.text = _bundle.Amount.ToString();
            _price.text = _bundle.PriceInHardCurrency.ToString();
            _sticker.Set(bundle.Tag);
            _image.sprite = _iconFactory.CreateShopIcon("softcur_pack" + bundle.Id);
        }

        private void Start()
        {
            _buyButton.onClick.AddListener(OnClick);
        }

        private void OnDestroy()
        {
            _buyButton.onClick.RemoveListener(OnClick);
        }

        private void OnClick()
        {
            // The price is always hard currency at the bundle's PriceInHardCurrency amount. The
            // market item carries the bundle id, so the purchase identifies the bundle.
            var price = new Price { Currency = Currency.Hard, Amount = _bundle.PriceInHardCurrency };
            var marketItem = new SoftCurrencyBundleMarketItem(_bundle.Id, price);
            _marketService.Buy(marketItem, OnBuySuccess, OnBuyFail);
        }

        private void OnBuySuccess(object obj)
        {
            _viewFacade.OpenPopup<PurchaseSuccessfulPopup>(null, true);
        }

        private void OnBuyFail(object obj)
        {
            _viewFacade.OpenPopup<PurchaseFailedPopup>(null, true);
        }
    }
}
