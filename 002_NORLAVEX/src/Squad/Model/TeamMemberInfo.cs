using NORLAVEX.Battle.Unit;

namespace NORLAVEX.Squad.Model
{
    /// <summary>
    /// One squad member: team, player id, name and marker colour; the unit controller is attached
    /// once the unit is built.
    /// </summary>
    public sealed class TeamMemberInfo
    {
        public TeamMemberInfo(TeamMemberColor color, int teamId, int playerId, string name)
        {
            Color = color;
            TeamId = teamId;
            PlayerId = playerId;
            Name = name;
        }

        public TeamMemberColor Color { get; }

        public int TeamId { get; }

        public int PlayerId { get; }

        public string Name { get; }

        public IUnitController UnitController { get; set; }
    }
}
