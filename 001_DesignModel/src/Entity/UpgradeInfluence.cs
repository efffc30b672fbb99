/*
 * Links an optional outfit level, booster quality and upgrade, each through a nullable id, to a
 * LevelGain value. It derives from DbEntity, not from DesignEntity or LocalizedEntity.
 */
using Design.Model.Base;

namespace Design.Model.Entity
{
    public class UpgradeInfluence : DbEntity
    {
        public OutfitLevel OutfitLevel { get; set; }
        public int? OutfitLevelId { get; set; }
        public BoosterQuality BoosterQuality { get; set; }
        public int? BoosterQualityId { get; set; }
        public Upgrade Upgrade { get; set; }
        public int? UpgradeId { get; set; }
        public int LevelGain { get; set; }
    }
}
