/*
 * A localized set grouping outfits; the constructor starts the outfit list empty, so callers can
 * add to it without a null check.
 */
using System.Collections.Generic;
using Design.Model.Base;

namespace Design.Model.Entity
{
    // ReSharper disable once ClassNeverInstantiated.Global
    public class OutfitSet : LocalizedEntity
    {
        #region Properties

        public List<Outfit> Outfits { get; set; }

        #endregion

        #region ctor

        public OutfitSet()
        {
            Outfits = new List<Outfit>();
        }

        #endregion
    }
}
