/*
 * Shop section for the special offer, showing its title, countdown, buy button and one card for
 * each loot item of the offer's segment. BindComponents creates a SpecialOfferHandler for the
 * shared widgets and spawns a fixed set of MaxItemCount cards from the pool, all hidden under the
 * container. UpdateStatus sorts the segment's loot by Rotation and places the first cards side by
 * side in a row centred on zero, hiding the others. Init only lays out the cards, while a status
 * signal updates both the handler and the cards; the countdown is refreshed from
 * SpecialOfferChecker each frame.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using JetBrains.Annotations;
using NORLAVEX.Core.Market;
using NORLAVEX.Core.ZenjectUi.Signals;
using NORLAVEX.Factory;
using NORLAVEX.Lobby.Screens.Shop.Domain;
using NORLAVEX.Lobby.Services.Stores;
using NORLAVEX.Lobby.Signals.Shop;
using NORLAVEX.Pool;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace NORLAVEX.Lobby.Screens.Shop
{
    public class SpecialOffersContainer : BaseShopContainer
    {
        [UsedImplicitly, Inject]
        private readonly SpecialOfferItemPool _specialOfferItemPool;
        [UsedImplicitly, Inject]
        private readonly IIconFactory _iconFactory;
        [UsedImplicitly, Inject]
        private readonly SpecialOfferStoreService _storeService;
        [UsedImplicitly, Inject]
        private readonly IMarketService _marketService;
        [UsedImplicitly, Inject]
        private readonly ViewFacade _viewFacade;
        [UsedImplicitly, Inject]
        private readonly SignalBus _signalBus;
        [UsedImplicitly, Inject]
        private readonly SpecialOfferChecker _specialOfferChecker;

        private const string ExpirationCountdownPattern = "This Special Offer ends in: {0}h {1}m";

        /// <summary>
        /// Number of cards created at bind time; every layout reuses these cards.
        /// </summary>
        private const int MaxItemCount = 6;
        /// <summary>
        /// Horizontal step, in UI units, between neighbouring cards.
        /// </summary>
        private const int ItemSize = 195;
        
        private readonly List<SpecialOfferItem> _specialOfferItems = new List<SpecialOfferItem>();
        
        private TMP_Text _name;
        private Transform _container;
        private TMP_Text _expirationCountdown;
        private Button _buyButton;
        private TMP_Text _price;
        
        private SpecialOfferHandler _specialOfferHandler;

        public override void BindComponents()
        {
            base.BindComponents();

            BindComponent("Title", out _name);
            BindComponent("ExpirationCountdown", out _expirationCountdown);
            BindComponent("Offer/Container", out _container);
            BindComponent("Offer/BuyButton", out _buyButton);

            BindComponent("Offer/BuyButton/Price", out _price);

            _specialOfferHandler = new SpecialOfferHandler(_storeService, _marketService, _viewFacade);
            _specialOfferHandler.BindComponents(_expirationCountdown, _buyButton, _price, _name);

            // Cards are created once and then shown, hidden and filled again, so later updates
            // spawn nothing new.
            for (int i = 0; i < MaxItemCount; i++)
            {
                var item = _specialOfferItemPool.Spawn();
                item.Init(_iconFactory);
                _specialOfferItems.Add(item);
                item.transform.SetParent(_container.transform);
                item.gameObject.SetActive(false);
            }
        }

        public void Init(SpecialOfferStatus status)
        {
            UpdateStatus(status);
        }

        protected override void Awake()
        {
            base.Awake();
            
            _signalBus.Subscribe<SpecialOfferStatusUpdatedSignal>(OnStatusUpdated);
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            
            _specialOfferHandler.Dispose();

            _signalBus.TryUnsubscribe<SpecialOfferStatusUpdatedSignal>(OnStatusUpdated);
        }

        private void Update()
        {
            _specialOfferHandler.UpdateTimer(_specialOfferChecker.TimeLeft);
        }

        private void OnStatusUpdated(SpecialOfferStatusUpdatedSignal specialOfferStatusUpdatedSignal)
        {
            _specialOfferHandler.UpdateStatus(specialOfferStatusUpdatedSignal.SpecialOfferStatus);

            UpdateStatus(specialOfferStatusUpdatedSignal.SpecialOfferStatus);
        }

        private void UpdateStatus(SpecialOfferStatus status)
        {
            if (status is null)
            {
                return;
            }
            
            // The sort changes the segment's own list in place, so every reader of this status
            // then sees the items in Rotation order.
            status.Segment.Loot.Items.Sort((item, lootItem) => item.Rotation.CompareTo(lootItem.Rotation));

            int count = status.Segment.Loot.Items.Count;
            // The start is moved left by half the row's width; for 3 items x starts at -292.5 and
            // the next ones get -97.5 and 97.5.
            float xPosition = -(ItemSize * count / 2f);
            
            for (int i = 0; i < count; i++)
            {
                // Only the first count views are switched on; the remaining views are hidden
                // after this loop.
                _specialOfferItems[i].gameObject.SetActive(true);
                _specialOfferItems[i].ApplyItem(status.Segment.Loot.Items[i], xPosition);

                xPosition += ItemSize;
            }

            for (int i = count; i < _specialOfferItems.Count; i++)
            {
                // Cards beyond the item count are hidden so no data from an earlier offer remains
                // visible.
                _specialOfferItems[i].gameObject.SetActive(false);
            }
        }
    }
}
