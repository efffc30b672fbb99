/*
 * Mutable record for one daily-deal slot: its id, the design deal it sells and how many purchases
 * are still available.
 */
using Design.Model.Entity;

namespace NORLAVEX.Lobby.Screens.Shop.Domain
{
    public class DailyDealUnit
    {
        public int UnitId { get; set; }
        
        public DailyDeal Deal { get; set; }

        public int AvailableAmount { get; set; }
    }
}
