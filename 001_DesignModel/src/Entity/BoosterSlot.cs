/*
 * A booster slot entity that lists the booster slot types linking it to booster types; the
 * constructor starts that list empty.
 */
using System.Collections.Generic;
using Design.Model.Base;

namespace Design.Model.Entity
{
    // ReSharper disable once ClassNeverInstantiated.Global
    public class BoosterSlot : DesignEntity
    {
        public BoosterSlot()
        {
            BoosterSlotTypes = new List<BoosterSlotType>();
        }

        #region Properties

        public List<BoosterSlotType> BoosterSlotTypes { get; set; }

        #endregion
    }
}
