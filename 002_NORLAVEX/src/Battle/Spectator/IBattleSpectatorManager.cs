using NORLAVEX.Battle.Domain;

namespace NORLAVEX.Battle.Spectator
{
    /// <summary>
    /// Who the player watches after leaving the battle, and the player's own result.
    /// </summary>
    public interface IBattleSpectatorManager
    {
        int TargetId { get; }

        BattleFinishModel UserBattleResult { get; set; }

        /// <summary>
        /// Watches the living player after the watched one.
        /// </summary>
        void SpectateNext();
    }
}
