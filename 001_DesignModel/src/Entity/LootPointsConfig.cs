/*
 * JSON text of loot points, attached to one map config by required id.
 */
using Design.Model.Base;

namespace Design.Model.Entity
{
    public class LootPointsConfig : DesignEntity
    {
        #region Properties

        public MapConfig MapConfig { get; set; }
        public int MapConfigId { get; set; }

        public string Json { get; set; }

        #endregion
    }
}
