using System.ComponentModel.DataAnnotations.Schema;

namespace Design.Model.Entity.Settings
{
    /// <summary>
    /// A squad bet. Its threshold counts surviving teams, not players.
    /// </summary>
    public class BetSquadSettings : SettingObject
    {
        /// <summary>
        /// в жетонах
        /// </summary>
        [Column("CostInTokens")]
        public int CostInTokens { get; set; }
        /// <summary>
        /// Количество групп для получения награды
        /// </summary>
        public int MinAliveTeamsToBet { get; set; }
        /// <summary>
        /// The stored column name differs from the property name.
        /// </summary>
        [Column("BetSquadSettingsRewardId")]
        public int? RewardId { get; set; }
        public Reward Reward { get; set; }
    }
}
