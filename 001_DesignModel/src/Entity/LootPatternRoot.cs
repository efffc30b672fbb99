/*
 * A weighted group of a loot pattern, named by plain string and tied to the pattern by required
 * id.
 */
using Design.Model.Base;

namespace Design.Model.Entity
{
    public class LootPatternRoot : DbEntity
    {
        #region Properties

        public int LootPatternId { get; set; }
        public LootPattern LootPattern { get; set; }

        public string Group { get; set; }
        public int Weight { get; set; }

        #endregion
    }
}
