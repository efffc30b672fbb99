/*
 * Groups battle participants into teams and answers team questions for player ids and unit
 * controllers. Team membership comes from the injected TeamMemberIdMapper, and unit controllers
 * are first turned into player ids through UnitIdMapper. A team object is built on the first
 * GetTeam call for its team id and then cached, so its member list is a snapshot taken at that
 * moment. Alive-team counting combines the mapper's per-team player lists with life state from the
 * statistics service.
 */
using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using NORLAVEX.Battle.Destroyable;
using NORLAVEX.Battle.Mapping;
using NORLAVEX.Battle.Squad.Domain;
using NORLAVEX.Battle.Squad.Mapping;
using NORLAVEX.Battle.Statistics;
using NORLAVEX.Battle.Unit;
using NORLAVEX.Squad.Model;
using Zenject;

namespace NORLAVEX.Battle.Squad
{
    public class TeamManager : ITeamManager, IInitializable, IDisposable
    {
        [Inject]
        [UsedImplicitly]
        private readonly SignalBus _signalBus;
        [Inject]
        [UsedImplicitly]
        private readonly UnitIdMapper _unitIdMapper;
        [Inject]
        [UsedImplicitly]
        private readonly TeamMemberIdMapper _teamMemberIdMapper;
        [Inject]
        [UsedImplicitly]
        private readonly IBattleManager _battleManager;
        [Inject]
        [UsedImplicitly]
        private readonly IGameStatisticsService _gameStatisticsService;

        /// <summary>
        /// Team id to built team info; entries are added only by GetTeam, never removed.
        /// </summary>
        private readonly Dictionary<int, ITeamInfo> _teams;

        public TeamManager()
        {
            _teams = new Dictionary<int, ITeamInfo>();
        }

        /// <summary>
        /// Resolved again on every read from the local player's mapper entry; nothing is cached
        /// here.
        /// </summary>
        public int PlayerTeamId => _teamMemberIdMapper.GetItem(_battleManager.PlayerId).TeamId;
        
        /// <summary>
        /// A team counts once if any of its players is alive, because the inner loop breaks at the
        /// first alive player. For example, team A with players alive and dead plus team B with
        /// both dead gives 1.
        /// </summary>
        public int AliveTeamsCount
        {
            get
            {
                var count = 0;
                foreach (var value in _teamMemberIdMapper.PlayersByTeamId)
                {
                    foreach (var playerId in value.Value)
                    {
                        var info = _gameStatisticsService.GetPlayerInfo(playerId);

                        if (info.Alive)
                        {
                            count++;
                            break;
                        }
                    }
                }
                return count;
            }
        }

        public ITeamInfo PlayerTeam => GetTeam(_battleManager.PlayerId);

        public ITeamInfo GetTeam(int playerId)
        {
            // A player id with no mapper entry yields null instead of a team.
            var teamMember = _teamMemberIdMapper.GetItem(playerId);
            if (teamMember == null)
            {
                return null;
            }
            
            ITeamInfo team;
            // The first request for a team builds and stores it, so later calls for any member of
            // that team return the same instance.
            if (!_teams.TryGetValue(teamMember.TeamId, out team))
            {
                team = InitializeTeam(teamMember.TeamId);
                _teams[teamMember.TeamId] = team;
            }
            return team;
        }

        public ITeamInfo GetTeam(IUnitController unitController)
        {
            return GetTeam(_unitIdMapper.GetId(unitController));
        }

        public TeamMemberInfo TeamInfo(IUnitController unitController)
        {
            return _teamMemberIdMapper.GetItem(_unitIdMapper.GetId(unitController));
        }

        public bool IsTeammate(IUnitController unitController)
        {
            // "Teammate" means on the local player's team, so the local player's own unit also
            // returns true.
            return TeamInfo(unitController).TeamId == PlayerTeamId;
        }

        public TeamMemberInfo TeamInfo(IDestroyableController unitController)
        {
            // The as cast gives null for a destroyable that is not a unit controller, and that
            // null is passed on to the unit overload.
            return TeamInfo(unitController as IUnitController);
        }

        public void Initialize()
        {

        }

        public void Dispose()
        {
            
        }

        /// <summary>
        /// Scans every mapped member and keeps those with this team id that have a unit controller,
        /// so members without a controller are left out of the team.
        /// </summary>
        private ITeamInfo InitializeTeam(int teamId)
        {
            var team = new TeamInfo(teamId);
            foreach (var teamMemberInfo in _teamMemberIdMapper.ItemById)
            {
                var unitController = teamMemberInfo.Value.UnitController;
                if (teamMemberInfo.Value.TeamId == teamId && unitController != null)
                {
                    team.Members.Add(teamMemberInfo.Value);
                }
            }
            return team;
        }
    }
}
