/*
 * Join row linking one booster slot to one booster type by their two required ids.
 */
namespace Design.Model.Entity
{
    public class BoosterSlotType
    {
        #region Properties

        public BoosterSlot BoosterSlot { get; set; }
        public int BoosterSlotId { get; set; }

        public BoosterType BoosterType { get; set; }
        public int BoosterTypeId { get; set; }

        #endregion
    }
}
