/*
 * A row of character levelup settings for one level: its accumulated experience, upgrade points
 * and optional loot through a nullable id.
 */
using System;
using Design.Model.Base;
using Design.Model.Entity.Settings;

namespace Design.Model.Entity
{
    public class Levelup : DesignEntity
    {
        #region Properties

        public CharacterLevelupSettings CharacterLevelupSettings { get; set; }
        public int CharacterLevelupSettingsId { get; set; }

        public Int32 Level { get; set; }
        public Int32 AccumulativeXp { get; set; }
        public Int32 UpgradePoints { get; set; }

        public Loot Loot { get; set; }
        public Int32? LootId { get; set; }

        #endregion
    }
}
