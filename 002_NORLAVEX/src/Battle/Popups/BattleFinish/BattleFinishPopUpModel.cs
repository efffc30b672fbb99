using NORLAVEX.Battle.Domain;

namespace NORLAVEX.Battle.Popups.BattleFinish
{
    /// <summary>
    /// Data of the end-of-match popup: the player's result and, when killed, how.
    /// </summary>
    public class BattleFinishPopUpModel
    {
        public BattleFinishModel BattleFinishedModel { get; set; }

        /// <summary>
        /// Null when the player was not killed.
        /// </summary>
        public PlayerKilledModel PlayerKilledModel { get; set; }
    }
}
