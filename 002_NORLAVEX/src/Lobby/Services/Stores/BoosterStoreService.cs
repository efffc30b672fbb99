  /*
   * Buys a booster through the market proxy and, once the server call succeeds, adds the bought
   * quantity to the local booster equipment before reporting success to the caller.
   */
  using System;
  using Design.Model.Enums;
  using JetBrains.Annotations;
  using UniRx;
  using NORLAVEX.Lobby.Boosters;
  using NORLAVEX.Lobby.Market.Items;
  using NORLAVEX.Lobby.Rest;
  using NORLAVEX.Lobby.Rest.Api.Model;
  using NORLAVEX.Lobby.Rest.Proxies;
  using Zenject;

  namespace NORLAVEX.Lobby.Services.Stores
  {
    public class BoosterStoreService
    {
      [Inject, UsedImplicitly] private IMarketProxy _marketProxy;
      [Inject, UsedImplicitly] private IBoosterEquipment _boosterEquipment;

      public void PurchaseBooster(BoosterMarketItem item, Action<BoosterMarketItem> success, Action<IErrorInfo> fail)
      {
        Rest.Api.Model.Currency currency;
        // Only Soft and Hard prices can be sent; any other currency throws here before a request
        // is made.
        switch (item.Price.Currency)
        {
          case Design.Model.Enums.Currency.Soft:
            currency = Rest.Api.Model.Currency.Soft;
            break;
          case Design.Model.Enums.Currency.Hard:
            currency = Rest.Api.Model.Currency.Hard;
            break;
          default:
            throw new ArgumentOutOfRangeException();
        }
        
        _marketProxy.PurchaseBooster(item.Id, item.Quality, currency, item.Quantity, () =>
            {
              // The booster is added only inside the success callback, so a failed purchase leaves
              // equipment unchanged; fail is handed to the proxy as is.
              _boosterEquipment.AddBooster(item.Id, item.Quality, item.Quantity);
              success?.Invoke(item);
            }, fail);
      }
    }
  }
