/*
 * A localized daily deal selling an optional material at a per-unit price, with drop weight,
 * amount limit, repeat flag and filters; the constructor creates the price and an empty filter
 * list.
 */
using System.Collections.Generic;
using Design.Model.Base;
using Design.Model.Complex;

namespace Design.Model.Entity
{
    public class DailyDeal : LocalizedEntity
    {
        public DailyDeal()
        {
            PricePerUnit = new Price();
            Filters = new List<FilterItem>();
        }

        #region Properties

        public Material Material { get; set; }
        public int? MaterialId { get; set; }
        public bool CanRepeat { get; set; }
        public int DropWeight { get; set; }
        public int AmountLimit { get; set; }
        public Price PricePerUnit { get; set; }

        public List<FilterItem> Filters { get; set; }

        #endregion
    }
}
