/*
 * One quality step of a booster: its key and back-link, an Order that FindBoosterQuality matches,
 * hard and soft prices, and an initially empty influence list.
 */
using System.Collections.Generic;
using Design.Model.Base;

namespace Design.Model.Entity
{
    public class BoosterQuality : DesignEntity
    {
        public BoosterQuality()
        {
            UpgradeInfluences = new List<UpgradeInfluence>();
        }
        
        public Booster Booster { get; set; }
        public int BoosterId { get; set; }
        public int Order { get; set; }

        public int HardPrice { get; set; }
        public int SoftPrice { get; set; }

        public List<UpgradeInfluence> UpgradeInfluences { get; set; }
    }
}
