  /*
   * Runs an in-app hard-currency purchase in steps. InitializePurchaseBundle announces the
   * transaction, and PurchaseBundle sends the receipt to the IAP proxy. Each outcome is written to
   * the model's TransactionStatus and broadcast through TransactionCompleteSignal. Cancelling
   * takes the same signal path with Canceled status. On success, the amount of the design bundle
   * with the same id is added to the wallet's hard balance.
   */
  using System;
  using Design.Model.Entity.Market;
  using JetBrains.Annotations;
  using NORLAVEX.DesignModel;
  using NORLAVEX.Lobby.Profile;
  using NORLAVEX.Lobby.Rest;
  using NORLAVEX.Lobby.Rest.Proxies;
  using NORLAVEX.Lobby.Services.Stores.Domain;
  using NORLAVEX.Lobby.Signals;
  using Zenject;

  namespace NORLAVEX.Lobby.Services.Stores
  {
    public sealed class HardCurrencyStoreService : IBundleStoreService<HardBundleModel, HardCurrencyBundle>
    {
      [Inject, UsedImplicitly] private readonly IDesignSnapshot _designSnapshot;
      [Inject, UsedImplicitly] private readonly IIapMarketProxy _iapMarketProxy;
      [Inject, UsedImplicitly] private readonly IWalletModel _wallet;

      [Inject, UsedImplicitly] private SignalBus _signalBus;

      public void InitializePurchaseBundle(HardBundleModel model)
      {
        _signalBus.Fire(new TransactionIntializeSignal {MarketBundleModel = model});
      }

      public void PurchaseBundle(HardBundleModel model, Action<HardCurrencyBundle> success, Action<IErrorInfo> fail)
      {
        _iapMarketProxy.PurchaseHardCurrency(model.Id, model.Receipt, model.OriginalAmount, model.OriginalCurrency,
          () => OnPurchaseSuccess(model, success), errorStatusCode => OnPurchaseFail(model, errorStatusCode, fail));
      }

      public void CancelPurchaseBundle(HardBundleModel model)
      {
        // Cancelling makes no proxy call; it only marks the model and notifies listeners.
        model.TransactionStatus = TransactionStatus.Canceled;
        _signalBus.Fire(new TransactionCompleteSignal {MarketBundleModel = model});
      }

      private void OnPurchaseSuccess(HardBundleModel model, Action<HardCurrencyBundle> success)
      {
        // The status is set before the signal fires, so listeners read Authorized from the model
        // they receive.
        model.TransactionStatus = TransactionStatus.Authorized;
        _signalBus.Fire(new TransactionCompleteSignal {MarketBundleModel = model});
        
        // The credited amount comes from the design data rather than the model; for example, a
        // bundle with Amount 100 raises a Hard balance of 50 to 150.
        var purchasedItem = _designSnapshot.HardCurrencyBundles.Find(b => b.Id == model.Id);
        _wallet.Hard.Value += purchasedItem.Amount;
        success?.Invoke(purchasedItem);
      }

      private void OnPurchaseFail(HardBundleModel model, IErrorInfo errorInfo, Action<IErrorInfo> fail)
      {
        // Listeners learn of the Error status first, then the proxy's error is passed to fail
        // unchanged.
        model.TransactionStatus = TransactionStatus.Error;
        _signalBus.Fire(new TransactionCompleteSignal {MarketBundleModel = model});
        fail?.Invoke(errorInfo);
      }
    }
  }
