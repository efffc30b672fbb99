/*
 * A booster type with its boosters and its links to booster slots; only Boosters is created empty,
 * and BoosterSlotTypes starts null.
 */
using System.Collections.Generic;
using Design.Model.Base;

namespace Design.Model.Entity
{
    // ReSharper disable once ClassNeverInstantiated.Global
    public class BoosterType : DesignEntity
    {
        public BoosterType()
        {
            Boosters = new List<Booster>();
        }

        #region Properties

        public List<Booster> Boosters { get; set; }
        public List<BoosterSlotType> BoosterSlotTypes { get; set; }

        #endregion
    }
}
