/*
 * One segment of a SpecialOffer, with its own product id, price figures, expiration span, optional
 * loot and a list of filters.
 */
using Design.Model.Base;
using System;
using System.Collections.Generic;

namespace Design.Model.Entity.Market
{
    public class SpecialOfferSegment : DesignEntity
    {
        public SpecialOfferSegment()
        {
            Filters = new List<FilterItem>();
        }

        /// <summary>
        /// Non-nullable, so each segment must belong to one offer.
        /// </summary>
        public int SpecialOfferId { get; set; }

        public SpecialOffer SpecialOffer { get; set; }

        public string ProductId { get; set; }

        public double UnifiedUsd { get; set; }

        public double DiscountFactor { get; set; }

        public TimeSpan ExpirationTime { get; set; }

        /// <summary>
        /// Nullable, so a segment may carry no loot at all.
        /// </summary>
        public int? LootId { get; set; }

        public Loot Loot { get; set; }

        public List<FilterItem> Filters { get; set; }
    }
}
