/*
 * Tracks the player's current special offer and buys it through the in-app purchase proxy.
 * GetActiveSpecialOffer fires the cached status when one exists and otherwise fetches it. A
 * fetched result is resolved against the design snapshot, cached and broadcast with
 * SpecialOfferStatusUpdatedSignal. A purchase is announced with TransactionIntializeSignal and
 * sent with the model's receipt and original price. It ends with TransactionCompleteSignal
 * carrying Authorized or Error, or Canceled on cancel. Both purchase outcomes refetch the offer
 * status afterwards.
 */
using System;
using System.Linq;
using JetBrains.Annotations;
using NORLAVEX.DesignModel;
using NORLAVEX.Lobby.Rest;
using NORLAVEX.Lobby.Rest.Api;
using NORLAVEX.Lobby.Rest.Proxies;
using NORLAVEX.Lobby.Screens.Shop.Domain;
using NORLAVEX.Lobby.Services.Stores.Domain;
using NORLAVEX.Lobby.Signals;
using NORLAVEX.Lobby.Signals.Shop;
using NORLAVEX.UI.Domain.Rewards;
using Zenject;

namespace NORLAVEX.Lobby.Services.Stores
{
    public sealed class SpecialOfferStoreService : IBundleStoreService<SpecialBundleModel, SpecialOfferPurchaseResponse>
    {
        [Inject]
        [UsedImplicitly]
        private readonly IDesignSnapshot _designSnapshot;

        [Inject]
        [UsedImplicitly]
        private readonly IMarketProxy _marketProxy;

        [Inject]
        [UsedImplicitly]
        private readonly IIapMarketProxy _iapMarketProxy;

        [Inject]
        [UsedImplicitly]
        private readonly SignalBus _signalBus;

        /// <summary>
        /// Cached active offer; null when none is known or the last fetch returned no offers. A
        /// failed fetch leaves it unchanged.
        /// </summary>
        private SpecialOfferStatus _specialOfferStatus;

        public SpecialOfferStatus SpecialOfferStatus => _specialOfferStatus;


        public void GetActiveSpecialOffer()
        {
            // A cached status is replayed without a server call; only an empty cache triggers a
            // fetch.
            if (_specialOfferStatus != null)
            {
                _signalBus.Fire(new SpecialOfferStatusUpdatedSignal { SpecialOfferStatus = _specialOfferStatus });
                return;
            }

            GetSpecialOfferStatus();
        }

        public void GetSpecialOfferStatus()
        {
            _marketProxy.GetSpecialOfferStatus(OnGetSpecialOfferStatusSuccess, OnGetSpecialOfferStatusFail);
        }

        #region Implementation of IBundleStoreService<SpecialBundleModel,SpecialOfferPurchaseResponse>

        public void InitializePurchaseBundle(SpecialBundleModel model)
        {
            _signalBus.Fire(new TransactionIntializeSignal {MarketBundleModel = model});
        }

        public void PurchaseBundle(SpecialBundleModel model, Action<SpecialOfferPurchaseResponse> success, Action<IErrorInfo> fail)
        {
            _iapMarketProxy.PurchaseSpecialOffer(model.UserOfferId, model.Receipt, model.OriginalAmount, model.OriginalCurrency, (response) => OnPurchaseSuccess(model, response, success), (errorCode) => OnPurchaseFail(model, errorCode, fail));
        }

        public void CancelPurchaseBundle(SpecialBundleModel model)
        {
            // Cancellation is local only: no server call is made, and listeners just receive the
            // Canceled status.
            model.TransactionStatus = TransactionStatus.Canceled;
            _signalBus.Fire(new TransactionCompleteSignal {MarketBundleModel = model});
        }

        #endregion

        private void OnGetSpecialOfferStatusSuccess(SpecialOfferStatusResponse response)
        {
            // The earliest-expiring offer wins, with ties going to the lower Id: offers (Id 7,
            // expiry 100), (Id 3, expiry 200) and (Id 5, expiry 100) select Id 5.
            Rest.Api.Model.SpecialOffer activeOffer = response.SpecialOffers.OrderBy(offer => offer.ExpirationTimestamp).ThenBy(offer => offer.Id).FirstOrDefault();
            if (activeOffer == null)
            {
                _specialOfferStatus = null;
                // Fired without a status set, so listeners learn there is no active offer.
                _signalBus.Fire<SpecialOfferStatusUpdatedSignal>();
                return;
            }

            // The design offer must exist, since its Segments are read without a check.
            Design.Model.Entity.Market.SpecialOffer specialOffer = _designSnapshot.SpecialOffers.Find(offer => offer.Id == activeOffer.SpecialOfferId);
            Design.Model.Entity.Market.SpecialOfferSegment segment = specialOffer.Segments.Find(offerSegment => offerSegment.Id == activeOffer.SegmentId);
            SpecialOfferStatus status = new SpecialOfferStatus
            {
                Id = activeOffer.Id,
                Offer = specialOffer,
                Segment = segment,
                ExpirationTimestamp = activeOffer.ExpirationTimestamp
            };
            _specialOfferStatus = status;
            _signalBus.Fire(new SpecialOfferStatusUpdatedSignal {SpecialOfferStatus = status});
        }

        private void OnGetSpecialOfferStatusFail(IErrorInfo errorInfo)
        {
        }

        private void OnPurchaseSuccess(SpecialBundleModel model, SpecialOfferPurchaseResponse response, Action<SpecialOfferPurchaseResponse> success)
        {
            model.TransactionStatus = TransactionStatus.Authorized;
            _signalBus.Fire(new TransactionCompleteSignal() {MarketBundleModel = model});
            
            // When the reward is sent to mail, no SpecialOfferBoughtSignal fires.
            if (!response.SentToMail)
            {
                IRewardInfo rewardInfo = response.ActualReward.ConvertReward(Rest.Api.Model.RewardSource.Battle, _designSnapshot);
                _signalBus.Fire(new SpecialOfferBoughtSignal {RewardInfo = rewardInfo});
            }
            
            success?.Invoke(response);
            // Refetching after a purchase replaces the cached status with the server's new state
            // of the offer.
            GetSpecialOfferStatus();
        }

        private void OnPurchaseFail(SpecialBundleModel model, IErrorInfo errorCode, Action<IErrorInfo> fail)
        {
            model.TransactionStatus = TransactionStatus.Error;
            _signalBus.Fire(new TransactionCompleteSignal {MarketBundleModel = model});

            fail.Invoke(errorCode);
            GetSpecialOfferStatus();
        }
    }
}
