/*
 * Team variant of the stealth distance check, in which every member of the active unit's team acts
 * as a detector and teammates are skipped as targets. The team is looked up again only when the
 * active unit changes. Each member is passed to CheckDistance, which skips dead members unless
 * they are the spectator target.
 */
using JetBrains.Annotations;
using NORLAVEX.Battle.Signals;
using NORLAVEX.Squad.Model;
using Zenject;
using NORLAVEX.Battle.Squad.Mapping;
using NORLAVEX.Battle.Unit;
using NORLAVEX.Battle.Squad;
using NORLAVEX.Battle.Squad.Domain;

namespace NORLAVEX.Battle.Effects
{
    public sealed class TeamStealthDistanceListener : StealthDistanceListener
    {
        [Inject, UsedImplicitly]
        private TeamMemberIdMapper _teamMemberIdMapper;

        [Inject, UsedImplicitly]
        private ITeamManager _teamManager;
        
        private IUnitController _unitController;

        private ITeamInfo _teamInfo;

        protected override void OnUpdate()
        {
            var activeUnitController = GetActiveUnitController();
            if (activeUnitController == null)
            {
                return;
            }
            
            if (_unitController != activeUnitController)
            {
                _unitController = activeUnitController;
                _teamInfo = _teamManager.GetTeam(activeUnitController);
            }
            
            foreach (var memberInfo in _teamInfo.Members)
            {
                CheckDistance(memberInfo.UnitController);
            }
        }

        protected override bool CanResetEffect(IUnitController unitController, IUnitController detecterUnitController)
        {
            if (unitController == null || detecterUnitController == null)
            {
                return false;
            }
            
            // _teamInfo is set in OnUpdate before any CheckDistance call that can reach this
            // check.
            return !_teamInfo.TeamMate(unitController);
        }
    }
}
