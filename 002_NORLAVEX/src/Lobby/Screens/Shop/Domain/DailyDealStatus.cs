/*
 * Plain data holders for daily deals: a purchase result that pairs a design Material with an
 * amount, and a status that pairs a start time with the deal units on offer.
 */
using System;
using Design.Model.Entity;

namespace NORLAVEX.Lobby.Screens.Shop.Domain
{
    public class DailyDealPurchaseResult
    {
        public DailyDealPurchaseResult(Design.Model.Entity.Material material, int amount)
        {
            Material = material;
            Amount = amount;
        }

        /// <summary>
        /// Fully qualified so that it refers to the design entity type rather than any other type
        /// named Material.
        /// </summary>
        public Design.Model.Entity.Material Material { get; }

        public int Amount { get; }
    }
    
    public class DailyDealStatus
    {
        public DateTime StartStamp { get; set; }
        
        /// <summary>
        /// One entry per deal slot; each unit keeps its own remaining amount.
        /// </summary>
        public DailyDealUnit[] Units { get; set; }
    }
}
