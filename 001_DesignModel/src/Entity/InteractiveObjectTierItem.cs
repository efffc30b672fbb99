/*
 * One item type inside an interactive object tier with its chance, tied to the tier through a
 * required id.
 */
using Design.Model.Base;
using Design.Model.Enums;

namespace Design.Model.Entity
{
    public class InteractiveObjectTierItem : DbEntity
    {
        #region Properties

        public int InteractiveObjectTierId { get; set; }
        public InteractiveObjectTier InteractiveObjectTier { get; set; }

        public InteractiveObjectTierItemType ItemType { get; set; }

        public float Chance { get; set; }

        #endregion
    }
}
