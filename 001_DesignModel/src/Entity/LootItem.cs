/*
 * A weighted loot entry with a rotation, a type, a weight modifier and one game item; Clone
 * deep-copies that item and unlinks the copy.
 */
using System;
using Design.Model.Base;
using Design.Model.Enums;

namespace Design.Model.Entity
{
    public class LootItem : DesignEntity, ICloneable
    {
        #region Properties

        public Loot Loot { get; set; }
        public int LootId { get; set; }

        public LootRotation Rotation { get; set; }

        public LootType Type { get; set; }
        public Int32 Weight { get; set; }
        public Int32 WeightModifier { get; set; }

        #region GameItem

        public GameItem GameItem { get; set; }

        #endregion

        #endregion

        #region IClonable

        public Object Clone()
        {
            var aClone = (LootItem)MemberwiseClone();

            // Requires GameItem to be set; GameItem.Clone also detaches the copy's game item.
            aClone.GameItem = (GameItem)GameItem.Clone();

            // Reset relations.
            aClone.Id = 0;
            // Unlinking lets the copy sit in Loot.Clone's new list without pointing back at the
            // original loot.
            aClone.LootId = 0;
            aClone.Loot = null;

            return aClone;
        }

        #endregion
    }
}
