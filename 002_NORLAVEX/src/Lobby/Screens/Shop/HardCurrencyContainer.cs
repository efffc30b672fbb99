/*
 * Fills the hard currency shop tab with one bundle item per hard currency bundle in the design
 * snapshot, up to six items. BindComponents adds the "Layout" transform that holds the items.
 * Start then creates each item through the injected factory, parents it under that transform
 * without keeping its world position, and initialises it with its bundle.
 */
using NORLAVEX.DesignModel;
using UnityEngine;
using Zenject;

namespace NORLAVEX.Lobby.Screens.Shop
{
    public class HardCurrencyContainer : BaseShopContainer
    {
        [Inject] private readonly HardCurrencyItemFactory _itemFactory;
        [Inject] private readonly IDesignSnapshot _designSnapshot;
        
        private const int MaxItemCount = 6;
        private Transform _itemContainer;
        private HardCurrencyBundleItem[] _bundleItems;

        public override void BindComponents()
        {
            base.BindComponents();
            BindComponent("Layout", out _itemContainer);
        }

        protected override void Start()
        {
            base.Start();

            // Only the first bundles in snapshot order are shown. For example, 8 bundles give 6
            // items, 4 bundles give 4, and no bundles leave the layout empty.
            var itemCount = Mathf.Min(_designSnapshot.HardCurrencyBundles.Count, MaxItemCount);

            _bundleItems = new HardCurrencyBundleItem[itemCount];
            for (var i = 0; i < itemCount; i++)
            {
                HardCurrencyBundleItem hardCurrencyBundleItem = _itemFactory.Create();
                _bundleItems[i] = hardCurrencyBundleItem;
                hardCurrencyBundleItem.transform.SetParent(_itemContainer, false);

                var hardCurrencyOffer = _designSnapshot.HardCurrencyBundles[i];
                hardCurrencyBundleItem.Init(hardCurrencyOffer);
            }
        }
    }

    public class HardCurrencyItemFactory : Factory<HardCurrencyBundleItem> { }
}
