using System.Collections.Generic;
using NORLAVEX.Battle.Unit;
using NORLAVEX.Squad.Model;

namespace NORLAVEX.Battle.Squad.Domain
{
    /// <summary>
    /// A team and its members.
    /// </summary>
    public interface ITeamInfo
    {
        List<TeamMemberInfo> Members { get; }

        bool TeamMate(IUnitController unitController);
    }
}
