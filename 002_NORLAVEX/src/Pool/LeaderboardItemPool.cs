/*
 * Zenject pool that reuses LeaderboardItem components instead of instantiating new ones.
 */
using NORLAVEX.Lobby.Screens.Leaderboard;
using Zenject;

namespace NORLAVEX.Pool
{
    public class LeaderboardItemPool : MonoMemoryPool<LeaderboardItem>
    {
        
    }
}
