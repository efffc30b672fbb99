// Stand-in for the game's server: the shop. Soft currency bought with hard (its bonus with it), boosters bought with either, the day's
// daily deals (drawn per account from the design deals, each unit sold up to its limit), and the store purchases of
// hard currency and special offers, taken only with a store receipt not used before. Every price is taken off the
// wallet the account keeps; the state of each account is kept here beside it (in memory, like the accounts).
using System;
using System.Collections.Generic;
using System.Linq;
using Design.Model.Complex;
using Design.Model.Enums;

namespace GameServer
{
    public static class RoutesShop
    {
        private static readonly Dictionary<string, DealState> Deals = new Dictionary<string, DealState>();
        private static readonly HashSet<string> Receipts = new HashSet<string>();
        private static readonly Random Random = new Random();

        private sealed class DealState
        {
            public DateTime StartStamp;
            public readonly List<DealUnit> Units = new List<DealUnit>();
        }

        private sealed class DealUnit
        {
            public int UnitId { get; set; }
            public int DailyDealId { get; set; }
            public int AvailableAmount { get; set; }
        }

        private sealed class SoftRequest
        {
            public int BundleId { get; set; }
        }

        [Route("POST", "market/soft")]
        private static object BuySoft(Request request)
        {
            var account = request.RequireAccount();
            var id = request.Json<SoftRequest>().BundleId;
            var bundle = request.Server.Snapshot.SoftCurrencyBundles.FirstOrDefault(b => b.Id == id);
            if (bundle == null)
            {
                throw new HttpError(400, 0, "No soft currency bundle " + id);
            }

            Charge(account, new Price {Currency = Currency.Hard, Amount = bundle.PriceInHardCurrency});
            account.Wallet.Soft += bundle.Amount + bundle.Bonus;
            return null;
        }

        private sealed class BoosterRequest
        {
            public int BoosterId { get; set; }
            public int Quality { get; set; }
            public Currency Currency { get; set; }
            public int Amount { get; set; }
        }

        [Route("POST", "market/booster/purchase")]
        private static object BuyBooster(Request request)
        {
            var account = request.RequireAccount();
            var body = request.Json<BoosterRequest>();
            var quality = request.Server.Snapshot.Boosters.Where(b => b.Id == body.BoosterId)
                .SelectMany(b => b.Qualities).FirstOrDefault(q => q.Order == body.Quality);
            if (quality == null || body.Amount < 1)
            {
                throw new HttpError(400, 0, "No booster " + body.BoosterId + ":" + body.Quality + " to buy");
            }

            var unitPrice = body.Currency == Currency.Soft ? quality.SoftPrice : quality.HardPrice;
            Charge(account, new Price {Currency = body.Currency, Amount = unitPrice * body.Amount});
            var boosters = new GrantedReward();
            boosters.Boosters.Add(new RewardEntry {Id = body.BoosterId, Quality = body.Quality, Amount = body.Amount});
            RoutesLobby.Credit(request.Server, account, boosters);
            return null;
        }

        [Route("GET", "market/dailydeal/status")]
        private static object DailyDealStatus(Request request)
        {
            var state = DailyDeals(request.Server, request.RequireAccount());
            return new {Status = new {state.StartStamp, AvailableUnits = state.Units}};
        }

        private sealed class DealRequest
        {
            public int UnitId { get; set; }
        }

        [Route("POST", "market/dailydeal/purchase")]
        private static object BuyDailyDeal(Request request)
        {
            var account = request.RequireAccount();
            var unitId = request.Json<DealRequest>().UnitId;
            var unit = DailyDeals(request.Server, account).Units.FirstOrDefault(u => u.UnitId == unitId);
            var deal = unit == null ? null : request.Server.Snapshot.DailyDeals.FirstOrDefault(d => d.Id == unit.DailyDealId);
            if (deal == null || unit.AvailableAmount < 1)
            {
                throw new HttpError(400, 0, "Daily deal unit " + unitId + " is not for sale");
            }

            Charge(account, deal.PricePerUnit);
            unit.AvailableAmount--;
            var material = new GrantedReward();
            material.Materials.Add(new RewardEntry {Id = deal.MaterialId ?? 0, Amount = 1});
            RoutesLobby.Credit(request.Server, account, material);
            return new {Material = new {Id = deal.MaterialId ?? 0, Amount = 1}};
        }

        private sealed class StoreRequest
        {
            public int BundleId { get; set; }
            public string OfferId { get; set; }
            public string Receipt { get; set; }
        }

        [Route("POST", "market/google/hard")]
        [Route("POST", "market/dev/hard")]
        private static object BuyHard(Request request)
        {
            var account = request.RequireAccount();
            var body = request.Json<StoreRequest>();
            var bundle = request.Server.Snapshot.HardCurrencyBundles.FirstOrDefault(b => b.Id == body.BundleId);
            if (bundle == null)
            {
                throw new HttpError(400, 0, "No hard currency bundle " + body.BundleId);
            }

            TakeReceipt(body.Receipt);
            account.Wallet.Hard += bundle.Amount;
            return null;
        }

        /// <summary>
        /// The offer's loot is given whole, and the offer is not opened to the player again.
        /// </summary>
        [Route("POST", "market/google/specialoffer")]
        [Route("POST", "market/dev/specialoffer")]
        private static object BuySpecialOffer(Request request)
        {
            var account = request.RequireAccount();
            var body = request.Json<StoreRequest>();
            var segment = RoutesMarket.TakeOffer(account, body.OfferId, request.Server.Snapshot);
            if (segment == null)
            {
                throw new HttpError(400, 0, "No special offer " + body.OfferId + " to buy");
            }

            TakeReceipt(body.Receipt);
            var granted = new GrantedReward();
            foreach (var item in segment.Loot?.Items ?? new List<Design.Model.Entity.LootItem>())
            {
                RoutesLobby.Add(granted, item.GameItem);
            }

            RoutesLobby.Credit(request.Server, account, granted);
            return new {SentToMail = false, ActualReward = granted};
        }

        private static void Charge(Account account, Price price)
        {
            var soft = price.Currency == Currency.Soft;
            if ((soft ? account.Wallet.Soft : account.Wallet.Hard) < price.Amount)
            {
                throw new HttpError(400, 0, "Not enough " + price.Currency + " currency");
            }

            if (soft)
            {
                account.Wallet.Soft -= price.Amount;
            }
            else
            {
                account.Wallet.Hard -= price.Amount;
            }
        }

        /// <summary>
        /// A store purchase needs its receipt, and a receipt pays for one purchase only.
        /// </summary>
        private static void TakeReceipt(string receipt)
        {
            if (string.IsNullOrEmpty(receipt) || !Receipts.Add(receipt))
            {
                throw new HttpError(400, 0, "The store receipt is missing or was used before");
            }
        }

        /// <summary>
        /// The account's deals of the day (the day starts at the design's new day offset): as many different deals as
        /// the design's limit, drawn by weight.
        /// </summary>
        private static DealState DailyDeals(Server server, Account account)
        {
            var offset = server.Snapshot.GameGlobalSettings?.NewDayOffset ?? TimeSpan.Zero;
            var start = (DateTime.UtcNow - offset).Date + offset;
            DealState state;
            if (Deals.TryGetValue(account.Id, out state) && state.StartStamp == start)
            {
                return state;
            }

            Deals[account.Id] = state = new DealState {StartStamp = start};
            var limit = server.Snapshot.GameGlobalSettings?.DailyDealsLimit ?? 0;
            var pool = server.Snapshot.DailyDeals.ToList();
            while (state.Units.Count < limit && pool.Count > 0)
            {
                var roll = Random.Next(Math.Max(1, pool.Sum(d => Math.Max(0, d.DropWeight))));
                var deal = pool.FirstOrDefault(d => (roll -= Math.Max(0, d.DropWeight)) < 0) ?? pool[0];
                pool.Remove(deal);
                state.Units.Add(new DealUnit {UnitId = state.Units.Count + 1, DailyDealId = deal.Id, AvailableAmount = deal.AmountLimit});
            }

            return state;
        }
    }
}
