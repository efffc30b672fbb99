/*
 * Fills the soft currency shop tab with up to three bundle items from the design snapshot.
 * BindComponents adds the "Layout" transform. Start creates each item through the injected
 * factory, parents it there without keeping its world position and initialises it with the
 * matching bundle.
 */
using NORLAVEX.DesignModel;
using UnityEngine;
using Zenject;

namespace NORLAVEX.Lobby.Screens.Shop
{
    public class SoftCurrencyContainer : BaseShopContainer
    {
        [Inject] private readonly SoftCurrencyItemFactory _itemFactory;
        [Inject] private readonly IDesignSnapshot _designSnapshot;
        
        private const int MaxItemCount = 3;
        
        private Transform _itemContainer;
        private SoftCurrencyBundleItem[] _bundleItems;

        public override void BindComponents()
        {
            base.BindComponents();
            BindComponent("Layout", out _itemContainer);
        }

        protected override void Start()
        {
            base.Start();

            // Only the first bundles in snapshot order appear. For example, 5 bundles give 3
            // items, 2 give 2, and none leave the layout empty.
            var itemCount = Mathf.Min(_designSnapshot.SoftCurrencyBundles.Count, MaxItemCount);

            _bundleItems = new SoftCurrencyBundleItem[itemCount];
            
            for (var i = 0; i < itemCount; i++)
            {
                SoftCurrencyBundleItem softCurrencyBundleItem = _itemFactory.Create();
                _bundleItems[i] = softCurrencyBundleItem;
                
                softCurrencyBundleItem.transform.SetParent(_itemContainer, false);

                var softCurrencyOffer = _designSnapshot.SoftCurrencyBundles[i];
                softCurrencyBundleItem.Init(softCurrencyOffer);
            }
        }
    }

    public class SoftCurrencyItemFactory : Factory<SoftCurrencyBundleItem> { }
}
