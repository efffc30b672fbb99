using NORLAVEX.Battle.Destroyable;
using NORLAVEX.Battle.Squad.Domain;
using NORLAVEX.Battle.Unit;
using NORLAVEX.Squad.Model;

namespace NORLAVEX.Battle.Squad
{
    /// <summary>
    /// Team lookups for squad battles: the local player's team, any unit's team and member info,
    /// and how many teams still have someone alive.
    /// </summary>
    public interface ITeamManager
    {
        int PlayerTeamId { get; }

        int AliveTeamsCount { get; }

        ITeamInfo PlayerTeam { get; }

        ITeamInfo GetTeam(IUnitController unitController);

        TeamMemberInfo TeamInfo(IUnitController unitController);

        TeamMemberInfo TeamInfo(IDestroyableController unitController);

        bool IsTeammate(IUnitController unitController);
    }
}
