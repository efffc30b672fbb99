/*
 * Links a map and common solo or squad settings through nullable ids, and holds loot point and
 * interactive point configs, both marked ClientExclude and created empty by the constructor.
 */
using System.Collections.Generic;
using Design.Model.Base;
using Design.Model.Entity.Settings;
using Design.Model.Json;

namespace Design.Model.Entity
{
    public class MapConfig : DbEntity
    {
        #region Properties

        public CommonSoloSettings CommonSoloSettings { get; set; }
        /// <summary>
        /// Both settings links are nullable, so nothing here forces a config to have exactly one.
        /// </summary>
        public int? CommonSoloSettingsId { get; set; }

        public CommonSquadSettings CommonSquadSettings { get; set; }
        public int? CommonSquadSettingsId { get; set; }

        public Map Map { get; set; }
        public int? MapId { get; set; }

        [ClientExclude]
        public List<LootPointsConfig> LootPoints { get; set; }
        [ClientExclude]
        public List<InteractiveObjectPointsConfig> InteractivePoints { get; set; }

        #endregion

        #region ctor

        public MapConfig()
        {
            LootPoints = new List<LootPointsConfig>();
            InteractivePoints = new List<InteractiveObjectPointsConfig>();
        }

        #endregion
    }
}
