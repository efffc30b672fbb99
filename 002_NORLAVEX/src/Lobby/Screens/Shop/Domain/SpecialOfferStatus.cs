/*
 * Mutable record for the active special offer: its id, the market offer, the chosen segment and
 * the time the offer expires.
 */
using Design.Model.Entity.Market;
using System;

namespace NORLAVEX.Lobby.Screens.Shop.Domain
{
    public class SpecialOfferStatus
    {
        public string Id { get; set; }

        public SpecialOffer Offer { get; set; }
        
        /// <summary>
        /// The shop container reads its loot item list to lay out the offer contents.
        /// </summary>
        public SpecialOfferSegment Segment { get; set; }

        public DateTime ExpirationTimestamp { get; set; }
    }
}
