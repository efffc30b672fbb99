// Stand-in for the game's server: the market and crafting reads the lobby makes when it opens (the crafts
// under way and the special offers open to the player). The state of each account is kept here beside it
// (in memory, like the accounts).
using System;
using System.Collections.Generic;
using System.Linq;

namespace GameServer
{
    public static partial class RoutesMarket
    {
        private static readonly Dictionary<string, MarketState> States = new Dictionary<string, MarketState>();

        private sealed class MarketState
        {
            /// <summary>
            /// Crafts under way: outfit level id to the time the craft ends.
            /// </summary>
            public readonly Dictionary<int, DateTime> Crafts = new Dictionary<int, DateTime>();

            /// <summary>
            /// The player's own special offers, by design offer id.
            /// </summary>
            public readonly Dictionary<int, UserOffer> Offers = new Dictionary<int, UserOffer>();
        }

        private sealed class UserOffer
        {
            public string Id { get; set; }
            public int SpecialOfferId { get; set; }
            public int SegmentId { get; set; }
            public DateTime ExpirationTimestamp { get; set; }

            [Newtonsoft.Json.JsonIgnore]
            public bool Bought { get; set; }
        }

        [Route("GET", "craft/inprogress")]
        private static object CraftsInProgress(Request request)
        {
            var state = State(request.RequireAccount());
            return new {Crafts = state.Crafts.Select(c => new {OutfitLevelId = c.Key, EndStamp = c.Value})};
        }

        /// <summary>
        /// Each design offer running now is opened to the player once, with its first segment whose player
        /// level filters the player's level passes, until the segment's time runs out or the offer ends,
        /// whichever comes first.
        /// </summary>
        [Route("GET", "market/specialoffer/status")]
        private static object SpecialOfferStatus(Request request)
        {
            var account = request.RequireAccount();
            var state = State(account);
            var now = DateTime.UtcNow;
            foreach (var offer in request.Server.Snapshot.SpecialOffers ?? new List<Design.Model.Entity.Market.SpecialOffer>())
            {
                var segment = offer.Segments.FirstOrDefault(s => s.Filters.OfType<Design.Model.Entity.PlayerLevelFilterItem>()
                    .All(f => f.MinLevel <= account.Level && account.Level <= f.MaxLevel));
                if (segment == null || state.Offers.ContainsKey(offer.Id) || offer.BeginTime.UtcDateTime > now || offer.EndTime.UtcDateTime <= now)
                {
                    continue;
                }

                var end = now + segment.ExpirationTime;
                state.Offers[offer.Id] = new UserOffer
                {
                    Id = Guid.NewGuid().ToString("N"),
                    SpecialOfferId = offer.Id,
                    SegmentId = segment.Id,
                    ExpirationTimestamp = end < offer.EndTime.UtcDateTime ? end : offer.EndTime.UtcDateTime
                };
            }

            return new {SpecialOffers = state.Offers.Values.Where(o => o.ExpirationTimestamp > now && !o.Bought)};
        }

        /// <summary>
        /// Marks the player's offer (by its own id) bought and gives its segment; null when the player has no such
        /// offer open.
        /// </summary>
        internal static Design.Model.Entity.Market.SpecialOfferSegment TakeOffer(Account account, string offerId, Design.Model.DesignSnapshot snapshot)
        {
            var offer = State(account).Offers.Values.FirstOrDefault(o => o.Id == offerId && !o.Bought && o.ExpirationTimestamp > DateTime.UtcNow);
            if (offer == null)
            {
                return null;
            }

            offer.Bought = true;
            return snapshot.SpecialOffers.Where(o => o.Id == offer.SpecialOfferId).SelectMany(o => o.Segments).FirstOrDefault(s => s.Id == offer.SegmentId);
        }

        private static MarketState State(Account account)
        {
            MarketState state;
            if (!States.TryGetValue(account.Id, out state))
            {
                States[account.Id] = state = new MarketState();
            }

            return state;
        }
    }
}
