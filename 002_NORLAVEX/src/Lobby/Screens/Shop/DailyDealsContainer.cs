/*
 * Runs the shop's daily deals section: it fetches the deal status, shows up to three material
 * offers and refreshes them when the countdown to the next day runs out. DailyDealsContainer keeps
 * a pool of DailyDealMaterialItem views, returns them to the pool before each status request and
 * fills them from the status callback, which also stores the start stamp that Update counts down
 * from. Each item handles its own purchase: it checks storage space, buys through the market
 * service and, on success, lowers its local remaining count and adds the material to storage.
 */
using System;
using System.Collections.Generic;
using Design.Model.Enums;
using JetBrains.Annotations;
using NORLAVEX.Core;
using NORLAVEX.Core.Extensions;
using NORLAVEX.Core.Market;
using NORLAVEX.Core.ZenjectUi.Signals;
using NORLAVEX.DesignModel;
using NORLAVEX.Factory;
using NORLAVEX.Lobby.Screens.Shop.Domain;
using NORLAVEX.Lobby.Services;
using NORLAVEX.Pool;
using NORLAVEX.UI;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace NORLAVEX.Lobby.Screens.Shop
{
    /// <summary>
    /// Price button of one deal item; the owning item subscribes through onClick.
    /// </summary>
    public class DailyDealBuyButton : MonoBehaviour
    {
        [SerializeField] private Button _button;
        [SerializeField] private Image _buttonImage;
        [SerializeField] private Color _nonFreeButtonColor;
        [SerializeField] private Color _freeButtonColor;
        [SerializeField] private Image _currencyIcon;
        [SerializeField] private SmartLocalization.Scripts.uGUI.LocalizedTextMeshPro _localizedText;
        [SerializeField] private TMP_Text _priceText;

        public Button.ButtonClickedEvent onClick => _button.onClick;

        public void SetPrice(Design.Model.Complex.Price price)
        {
            // An amount of zero or below counts as free: the button takes the free colour, the
            // currency icon hides and the localized label is refreshed from its own key; a paid
            // price instead writes the amount into the price text, so 25 shows 25.
            var isFree = price.Amount <= 0;
            _buttonImage.color = isFree ? _freeButtonColor : _nonFreeButtonColor;
            _currencyIcon.gameObject.SetActive(!isFree);
            _localizedText.enabled = isFree;
            if (isFree)
            {
                _localizedText.UpdateValue(_localizedText.Key);
                return;
            }

            _priceText.text = price.Amount.ToString();
        }
    }

    /// <summary>
    /// One daily deal offer view; Init binds a DailyDealUnit, and the container reuses instances
    /// through its pool across refreshes.
    /// </summary>
    public class DailyDealMaterialItem : MonoBehaviour, IItemPool<DailyDealMaterialItem>
    {
        [Inject] private readonly IIconFactory _iconFactory;
        [Inject] private readonly IMarketService _marketService;
        [Inject] private readonly ViewFacade _viewFacade;
        [Inject] private readonly MaterialService _materialService;

        [SerializeField] private DailyDealBuyButton _buyButton;
        [SerializeField] private Image _icon;
        [SerializeField] private SmartLocalization.Scripts.LocalizedText _name;
        [SerializeField] private RarityComponent _rarity;
        [SerializeField] private SmartLocalization.Scripts.LocalizedText _remainingCountText;
        [SerializeField] private Image _freeBackground;
        [SerializeField] private GameObject _soldOutSticker;

        /// <summary>
        /// Bound deal unit; OnClick and both buy callbacks read it, so rebinding with Init
        /// redirects later clicks to the new unit.
        /// </summary>
        private DailyDealUnit _unit;

        public PoolItems<DailyDealMaterialItem> Pool { get; set; }

        public DailyDealUnit Unit => _unit;

        public DailyDealBuyButton BuyButton => _buyButton;

        public void RemoveObject()
        {
            // Only hides the object; the bound unit stays until the next Init.
            gameObject.SetActive(false);
        }

        public void Init()
        {
        }

        public void Init(DailyDealUnit unit)
        {
            _unit = unit;

            _rarity.SetRarity(_unit.Deal.Material.Rarity);
            _icon.sprite = _iconFactory.CreateIcon(IconType.Material, _unit.Deal.Material.AssetName);
            var localizedName = _unit.Deal.Material.GetLocalizationField(LocalizationField.Name);
            _name.UpdateValue(localizedName);

            _buyButton.SetPrice(_unit.Deal.PricePerUnit);
            SetAvailability(unit.AvailableAmount);
            
            // The free background follows the same zero-or-below rule as the button's free
            // styling.
            _freeBackground.gameObject.SetActive(_unit.Deal.PricePerUnit.Amount <= 0);
        }

        private void Start()
        {
            // Subscribed once for the object's lifetime rather than per Init, so a pooled item
            // rebound by Init still has a single listener.
            _buyButton.onClick.AddListener(OnClick);
        }

        private void OnDestroy()
        {
            _buyButton.onClick.RemoveListener(OnClick);
        }

        private void OnClick()
        {
            // Space for one unit is checked first; without it no purchase is sent and the warning
            // popup opens instead.
            if (_materialService.HasStorageSpace(_unit.Deal.Material.Id, 1))
            {
                // The market item carries the unit id and the per-unit price, so each click buys
                // exactly one unit.
                var marketItem = new Market.Items.DailyDealMarketItem(_unit.UnitId, _unit.Deal.PricePerUnit);
                _marketService.Buy(marketItem, OnBuySuccess,
                    OnBuyFail);
            }
            else
            {
                _viewFacade.OpenPopup<Lobby.Popups.PromoCode.PromoWarningPresenter>();
            }
        }

        private void OnBuySuccess(object obj)
        {
            // The count is lowered locally and the view redrawn without a new status request; 1
            // left becomes 0, which shows the sold-out sticker and hides the button and count
            // text.
            _unit.AvailableAmount--;
            SetAvailability(_unit.AvailableAmount);
            // The bought unit is also added to local storage here, matching the one-unit space
            // check in OnClick.
            _materialService.AddToStorage(_unit.Deal.Material.Id, 1);
            _viewFacade.OpenPopup<PurchaseSuccessfulPopup>();
        }

        private void OnBuyFail(object obj)
        {
            _viewFacade.OpenPopup<PurchaseFailedPopup>();
        }

        private void SetAvailability(int availableAmount)
        {
            // Visibility follows the argument while the count text reads _unit.AvailableAmount;
            // both callers pass that same value.
            var isAvailable = availableAmount > 0;
            _soldOutSticker.gameObject.SetActive(!isAvailable);
            _buyButton.gameObject.SetActive(isAvailable);
            _remainingCountText.gameObject.SetActive(isAvailable);
            if (isAvailable)
            {
                _remainingCountText.UpdateArgs(_unit.AvailableAmount);
            }
        }
    }

    public class DailyDealsContainer : BaseShopContainer
    {
        [Inject, UsedImplicitly] private readonly DailyDealsMaterialItemFactory _materialItemFactory;
        [Inject, UsedImplicitly] private readonly DailyDealStoreService _storeService;
        [Inject, UsedImplicitly] private readonly IDesignSnapshot _designSnapshot;

        private Transform _materialItemsContainer;
        private SmartLocalization.Scripts.uGUI.LocalizedTextMeshPro _updateCountdown;

        /// <summary>
        /// Pool of item views built in Start; _items holds the views currently shown and is emptied
        /// back into the pool on each refresh.
        /// </summary>
        private ExpandablePoolItems<DailyDealMaterialItem> _itemPool;
        public List<DailyDealMaterialItem> Items => _items;
        private List<DailyDealMaterialItem> _items;

        /// <summary>
        /// Upper bound on shown deals; units beyond it in a status are ignored.
        /// </summary>
        private const int MaxItemCount = 3;

        private DateTime _startTimestamp;
        /// <summary>
        /// Also acts as a gate: while it is zero or below, Update does nothing.
        /// </summary>
        private TimeSpan _remainingTime;

        /// <summary>
        /// Minute last drawn in the countdown; -1 forces the next Update to draw.
        /// </summary>
        private int _lastMin;

        /// <summary>
        /// Set once a status has been shown; DealsReady fires at the same point.
        /// </summary>
        public bool IsDealsReady { get; set; }

        public event Action DealsReady;

        private TimeSpan _newDayOffset;

        public override void BindComponents()
        {
            base.BindComponents();
            // Children are looked up by name, so the prefab must contain Layout and
            // UpdateCountdown.
            BindComponent("Layout", out _materialItemsContainer);
            BindComponent("UpdateCountdown", out _updateCountdown);
        }

        protected override void Start()
        {
            base.Start();
            // The new-day offset is read once here and used by every remaining-time calculation
            // below.
            _newDayOffset = _designSnapshot.GameGlobalSettings.NewDayOffset;
            
            // The create delegate parents each new item under Layout without keeping its world
            // position and starts it inactive.
            _itemPool = new ExpandablePoolItems<DailyDealMaterialItem>(() =>
            {
                var item = _materialItemFactory.Create();
                item.transform.SetParent(_materialItemsContainer, false);
                item.gameObject.SetActive(false);
                return item;
            }, MaxItemCount);
            _items = new List<DailyDealMaterialItem>(MaxItemCount);
            GetDailyDealsStatus();
        }

        private void GetDailyDealsStatus()
        {
            // The countdown hides while a request is pending, and _lastMin resets so the first
            // Update after the reply redraws the text.
            _updateCountdown.gameObject.SetActive(false);
            _lastMin = -1;
            // Shown items go back to the pool before the list is cleared, so a refresh reuses
            // views instead of adding more.
            foreach (var item in _items)
            {
                _itemPool.PutBack(item);
            }

            _items.Clear();

            _storeService.GetDailyDealStatus(OnDailyDealsStatusReceived);
        }

        [UsedImplicitly]
        private void Update()
        {
            if (_remainingTime.Ticks <= 0) return;
            // Remaining time is recomputed each frame from the start stamp and new-day offset and
            // passed through Ceiling with a one-minute unit.
            _remainingTime = TimerManager.CurrentTime.GetRemainingTime(_startTimestamp, _newDayOffset).Ceiling(TimeSpan.FromMinutes(1));
            if (_remainingTime.Ticks > 0)
            {
                var hours = _remainingTime.Hours;
                var minutes = _remainingTime.Minutes;
                // The text is rebuilt only when the minute component changes, not every frame.
                if (_lastMin != minutes)
                {
                    _updateCountdown.UpdateArgs(hours, minutes);
                    _lastMin = minutes;
                }
            }
            else
            {
                // At expiry the countdown shows zero and a new status is requested; _remainingTime
                // stays at or below zero, so Update stays idle until the reply sets it again.
                _updateCountdown.UpdateArgs(0, 0);
                GetDailyDealsStatus();
            }
        }

        private void OnDailyDealsStatusReceived(DailyDealStatus dailyDealStatus)
        {
            // At most MaxItemCount views: 5 units give 3 views, 2 units give 2.
            var itemCount = Mathf.Min(dailyDealStatus.Units.Length, MaxItemCount);
            for (var i = 0; i < itemCount; i++)
            {
                var item = _itemPool.GetItem();
                _items.Add(item);
                var dailyDealsUnit = dailyDealStatus.Units[i];
                item.Init(dailyDealsUnit);
            }

            _startTimestamp = dailyDealStatus.StartStamp;
            // Setting a positive remaining time here is what restarts Update's countdown.
            _remainingTime = TimerManager.CurrentTime.GetRemainingTime(_startTimestamp, _newDayOffset);

            _updateCountdown.gameObject.SetActive(true);
            IsDealsReady = true;
            DealsReady?.Invoke();
        }
    }

    /// <summary>
    /// Zenject factory type injected into the container to create item views for the pool.
    /// </summary>
    public class DailyDealsMaterialItemFactory : Zenject.Factory<DailyDealMaterialItem>
    {
    }
}
