/*
 * Declares settable integer counters for battles finished, items crafted, materials gathered and
 * bought, soft gathered and daily packs claimed.
 */
namespace NORLAVEX.Lobby.Profile
{
    public interface ICharacterStatisticsModel
    {
        int BattleFinishedCount { get; set; }
        int ItemCraftedCount { get; set; }
        int MaterialGatheredCount { get; set; }
        int MaterialBoughtCount { get; set; }
        int SoftGatheredCount { get; set; }
        int DailyPacksClaimedCount { get; set; }
    }
}
