using System.ComponentModel.DataAnnotations.Schema;

namespace Design.Model.Entity.Settings
{
    /// <summary>
    /// A solo bet, priced in tokens. A null RewardId means no reward is linked.
    /// </summary>
    public class BetSoloSettings : SettingObject
    {
        /// <summary>
        /// в жетонах
        /// </summary>
        [Column("CostInTokens")]
        public int CostInTokens { get; set; }
        /// <summary>
        /// Количество игроков для получения награды
        /// </summary>
        public int MinAlivePlayersToBet { get; set; }
        /// <summary>
        /// The stored column name differs from the property name.
        /// </summary>
        [Column("BetSoloSettingsRewardId")]
        public int? RewardId { get; set; }
        public Reward Reward { get; set; }
    }
}
