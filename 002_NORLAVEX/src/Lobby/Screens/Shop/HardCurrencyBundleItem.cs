/*
 * Shows one hard-currency bundle in the shop and buys it on click. Init fills the price, amount,
 * sticker and icon from the bundle; the click builds a market item from the bundle's id and
 * product id and passes it to the market service, whose callbacks open the success or failure
 * popup.
 */
using Design.Model.Entity.Market;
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
    public class HardCurrencyBundleItem : MonoBehaviour
    {
        [Inject] private readonly IMarketService _marketService;
        [Inject] private readonly ViewFacade _viewFacade;
        [Inject] private readonly IIconFactory _iconFactory;

        [SerializeField] private Button _buyButton;
        [SerializeField] private TMP_Text _count;
        [SerializeField] private TMP_Text _price;
        [SerializeField] private Sticker _sticker;
        [SerializeField] private Image _image;

        private HardCurrencyBundle _bundle;

        public void Init(HardCurrencyBundle bundle)
        {
            _bundle = bundle;
            // Price is UnifiedUsd with two decimals, so 4.99 shows USD 4.99 and 5 shows USD 5.00.
            _price.text = $"USD {_bundle.UnifiedUsd:F2}";
            _count.text = bundle.Amount.ToString();
            _sticker.Set(bundle.Tag);
            // The icon name joins hardcur_pack with the id, so bundle 3 uses hardcur_pack3.
            _image.sprite = _iconFactory.CreateShopIcon($"hardcur_pack{_bundle.Id}");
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
            var marketItem = new HardCurrencyBundleMarketItem(_bundle.Id, null, _bundle.ProductId);
            _marketService.Buy(marketItem, OnBuySuccess, OnBuyFail);
        }

        private void OnBuySuccess(object obj)
        {
            _viewFacade.OpenPopup<PurchaseSuccessfulPopup>();
        }

        private void OnBuyFail(object obj)
        {
            _viewFacade.OpenPopup<PurchaseFailedPopup>();
        }
    }
}
