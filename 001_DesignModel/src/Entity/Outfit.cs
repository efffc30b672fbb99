/*
 * A localized outfit in an optional set, with a category and a list of levels the constructor
 * creates empty; each level carries its own blueprint and upgrade influences.
 */
using System.Collections.Generic;
using Design.Model.Base;
using Design.Model.Enums;

namespace Design.Model.Entity
{
    // ReSharper disable once ClassNeverInstantiated.Global
    public class Outfit : LocalizedEntity
    {
        #region Public

        public OutfitSet Set { get; set; }
        public int? SetId { get; set; }

        public OutfitCategory Category { get; set; }

        public List<OutfitLevel> Levels { get; set; }

        #endregion

        #region ctor

        public Outfit()
        {
            Levels = new List<OutfitLevel>();
        }

        #endregion
    }
}
