using System;

namespace NORLAVEX.Battle.Statistics
{
    /// <summary>
    /// Per-player battle statistics: who is alive, kills and damage.
    /// </summary>
    public interface IGameStatisticsService
    {
        event Action StatisticsUpdateEvent;

        PlayerInfo GetPlayerInfo(int id);

        int GetAliveCount();
    }
}
