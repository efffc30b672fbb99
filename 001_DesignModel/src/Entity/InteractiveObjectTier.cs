/*
 * A value tier with a chance and tier items, each item giving an item type and its own chance; the
 * constructor starts Items empty.
 */
using System.Collections.Generic;
using Design.Model.Base;
using Design.Model.Api;

namespace Design.Model.Entity
{
    public class InteractiveObjectTier : DesignEntity, IEntityTier
    {
        #region Properties

        public int ValueTier { get; set; }

        public float Chance { get; set; }

        public List<InteractiveObjectTierItem> Items { get; set; }

        #endregion

        #region ctor

        public InteractiveObjectTier()
        {
            Items = new List<InteractiveObjectTierItem>();
        }

        #endregion
    }
}
