/*
 * Holds a team's id and member list, and tells whether a given unit controller belongs to one of
 * those members.
 */
using System.Collections.Generic;
using NORLAVEX.Battle.Unit;
using NORLAVEX.Squad.Model;

namespace NORLAVEX.Battle.Squad.Domain
{
    public sealed class TeamInfo : ITeamInfo
    {
        public TeamInfo(int id)
        {
            Id = id;
            Members = new List<TeamMemberInfo>();
        }

        public int Id { get; }
        public List<TeamMemberInfo> Members { get; }

        public bool TeamMate(IUnitController unitController)
        {
            foreach (var member in Members)
            {
                // Compares controller references, so the answer depends on each member's
                // controller having been assigned.
                if (member.UnitController == unitController)
                {
                    return true;
                }
            }

            return false;
        }
    }
}
