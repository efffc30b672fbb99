/*
 * Loads today's daily deals from the market proxy and joins each server unit to its design deal by
 * id, and buys a unit, resolving the granted material in the design data. Results go back through
 * the caller's callbacks. A failed status load is only logged and success is not called, while a
 * failed purchase goes to the caller's fail unchanged.
 */
using System;
using System.Linq;
using JetBrains.Annotations;
using Loging;
using NORLAVEX.DesignModel;
using NORLAVEX.Lobby.Rest;
using NORLAVEX.Lobby.Rest.Api;
using NORLAVEX.Lobby.Rest.Proxies;
using NORLAVEX.Lobby.Screens.Shop.Domain;
using NORLAVEX.Lobby.Signals.Shop;
using Zenject;

namespace NORLAVEX.Lobby.Services
{
    /// <summary>
    /// Today's daily deals and their purchase. The server's units are joined with the design deals;
    /// a bought unit is announced with DailyDealBoughtSignal, and the storage is left to the caller.
    /// </summary>
    public class DailyDealStoreService
    {
        [Inject, UsedImplicitly] private readonly IMarketProxy _marketProxy;
        [Inject, UsedImplicitly] private readonly IDesignSnapshot _designSnapshot;
        [Inject, UsedImplicitly] private readonly SignalBus _signalBus;

        public void GetDailyDealStatus(Action<DailyDealStatus> success)
        {
            _marketProxy.GetDailyDealStatus(response =>
            {
                // A response without a status gives zero units and a default start stamp, so
                // success still runs with an empty array.
                var units = response.Status?.AvailableUnits ?? new Rest.Api.Model.DailyDealUnit[0];
                // Units whose DailyDealId matches no design deal are dropped by the Where; for
                // example, server units for deals 3 and 9 with only deal 3 in the design data
                // yield one unit.
                success?.Invoke(new DailyDealStatus
                {
                    StartStamp = response.Status?.StartStamp ?? default(DateTime),
                    Units = units.Select(unit => new DailyDealUnit
                    {
                        UnitId = unit.UnitId,
                        Deal = _designSnapshot.DailyDeals.Find(deal => deal.Id == unit.DailyDealId),
                        AvailableAmount = unit.AvailableAmount
                    }).Where(unit => unit.Deal != null).ToArray()
                });
            }, errorInfo => LogService.Error(this, LogType.Market, "Daily deal status fail: {0}", errorInfo.HttpStatusCode));
        }

        public void PurchaseDailyDeal(int unitId, Action<DailyDealPurchaseResult> success, Action<IErrorInfo> fail)
        {
            _marketProxy.PurchaseDailyDeal(unitId, response => OnPurchaseSuccess(response, success), fail);
        }

        private void OnPurchaseSuccess(DailyDealPurchaseResponse response, Action<DailyDealPurchaseResult> success)
        {
            // The material is matched by id against the design materials, and the amount comes
            // from the server response.
            var material = _designSnapshot.Materials.Find(m => m.Id == response.Material.Id);
            var result = new DailyDealPurchaseResult(material, response.Material.Amount);
            // The signal fires before success, so its listeners see the purchase before the
            // caller's callback runs.
            _signalBus.Fire(new DailyDealBoughtSignal {Material = material, Amount = result.Amount});
            success?.Invoke(result);
        }
    }
}
