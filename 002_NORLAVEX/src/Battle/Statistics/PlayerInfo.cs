/*
 * Mutable per-player statistics record; GameStatisticsService updates kills, life state, place and
 * damage in place.
 */
namespace NORLAVEX.Battle.Statistics
{
    public sealed class PlayerInfo
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public int Kills { get; set; }
        public bool Alive { get; set; }
        public int Place { get; set; }
        public int Damage { get; set; }
    }
}
