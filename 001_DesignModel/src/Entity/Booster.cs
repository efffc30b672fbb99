/*
 * Localized, tiered booster with an optional type link and a list of quality steps.
 */
using Design.Model.Api;
using Design.Model.Base;
using System.Collections.Generic;

namespace Design.Model.Entity
{
    public class Booster : LocalizedEntity, IEntityTier
    {
        /// <summary>
        /// Qualities starts empty, never null, so it can be iterated.
        /// </summary>
        public Booster()
        {
            Qualities = new List<BoosterQuality>();
        }
        
        public BoosterType Type { get; set; }
        public int? TypeId { get; set; }
        public int ValueTier { get; set; }
        public List<BoosterQuality> Qualities { get; set; }
    }
}
