/*
 * A localized loot holding loot items; Clone returns a copy with Id reset and every item cloned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Design.Model.Base;

namespace Design.Model.Entity
{
    // ReSharper disable once ClassNeverInstantiated.Global
    public class Loot : LocalizedEntity, ICloneable
    {
        #region Public

        public List<LootItem> Items { get; set; }

        #endregion

        #region ctor

        public Loot()
        {
            Items = new List<LootItem>();
        }

        #endregion

        #region IClonable

        public object Clone()
        {
            var aClone = (Loot)MemberwiseClone();

            // Each item is cloned through LootItem.Clone, giving a new list detached from the
            // original; this requires Items to be non-null.
            aClone.Items = Items.Select(x => (LootItem)x.Clone()).ToList();

            // Reset relations.
            aClone.Id = 0;

            return aClone;
        }

        #endregion
    }
}
