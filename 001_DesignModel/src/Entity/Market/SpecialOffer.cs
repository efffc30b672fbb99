/*
 * Localized offer bounded by begin and end times, with a banner asset name and a list of segments.
 */
using Design.Model.Base;
using System;
using System.Collections.Generic;

namespace Design.Model.Entity.Market
{
    public class SpecialOffer : LocalizedEntity
    {
        public SpecialOffer()
        {
            // Starts empty, so segments can be added without a null check.
            Segments = new List<SpecialOfferSegment>();
        }

        public string BannerAssetName { get; set; }

        public DateTimeOffset BeginTime { get; set; }

        public DateTimeOffset EndTime { get; set; }

        public List<SpecialOfferSegment> Segments { get; set; }
    }
}
