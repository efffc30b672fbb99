/*
 * Plain mutable integer counters for a character. Each starts at zero and has no logic, so
 * whatever assigns them keeps them current.
 */
namespace NORLAVEX.Lobby.Profile
{
    public sealed class CharacterStatisticsModel : ICharacterStatisticsModel
    {
        public int BattleFinishedCount { get; set; }

        public int ItemCraftedCount { get; set; }
        
        public int MaterialGatheredCount { get; set; }
        
        public int MaterialBoughtCount { get; set; }
        
        public int SoftGatheredCount { get; set; }
        
        public int DailyPacksClaimedCount { get; set; }
    }
}
