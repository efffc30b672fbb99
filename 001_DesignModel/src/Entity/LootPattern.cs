/*
 * A loot pattern of weighted roots and items that applies to a battle number range; both lists
 * start empty.
 */
using System.Collections.Generic;
using Design.Model.Base;

namespace Design.Model.Entity
{
    public class LootPattern : DesignEntity
    {
        #region Properties

        public int BattleNumberMin { get; set; }

        public int BattleNumberMax { get; set; }

        public List<LootPatternRoot> Roots { get; set; }

        public List<LootPatternItem> Items { get; set; }

        #endregion

        #region Public

        public bool StandardBattle()
        {
            // When both bounds are zero, the pattern is not limited to a battle range.
            return BattleNumberMin == 0 && BattleNumberMax == 0;
        }

        public bool TrainingBattle(int battleNumber)
        {
            // The range is inclusive: with bounds 1 and 3, battles 1 to 3 match and battle 4 does
            // not.
            return BattleNumberMin <= battleNumber && battleNumber <= BattleNumberMax;
        }

        #endregion

        #region ctor

        public LootPattern()
        {
            Roots = new List<LootPatternRoot>();
            Items = new List<LootPatternItem>();
        }

        #endregion
    }
}
