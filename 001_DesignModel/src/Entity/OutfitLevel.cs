/*
 * One level of an outfit, tied by required id, with a blueprint, its level number, the minimum
 * player level and upgrade influences; the list starts empty.
 */
using System.Collections.Generic;
using Design.Model.Base;
using Design.Model.Enums;

namespace Design.Model.Entity
{
    public class OutfitLevel : DesignEntity
    {
        #region Properties

        public Outfit Outfit { get; set; }
        public int OutfitId { get; set; }

        public Blueprint Blueprint { get; set; }

        public int Level { get; set; }
        public int MinPlayerLevel { get; set; }

        public List<UpgradeInfluence> UpgradeInfluences { get; set; }

        #endregion

        #region ctor

        public OutfitLevel()
        {
            UpgradeInfluences = new List<UpgradeInfluence>();
        }

        #endregion
    }
}
