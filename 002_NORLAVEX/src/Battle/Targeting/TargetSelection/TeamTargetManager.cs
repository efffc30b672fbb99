/*
 * Target manager that splits refilled targets by team, using the shooter's team id read once at
 * construction. Teammates are withheld from the non-helper selectors and, when the unit is a
 * player, marked with their team color. The helper selector gets the whole list, and the base
 * refill then runs on that list as well.
 */
using Design.Model.Enums;

using NORLAVEX.Battle.Squad;
using NORLAVEX.Squad.Model;
using NORLAVEX.Targets;

using NORLAVEX.Core;
using System.Collections.Generic;
using NORLAVEX.Battle.Targeting.TargetSelection.Selectors;

namespace NORLAVEX.Battle.Targeting.TargetSelection
{
    /// <summary> Класс контролирует инфу с ITargetSelector-ов и управляет их активностью </summary>
    public class TeamTargetManager : TargetManager
    {
        private readonly ITeamManager _teamManager;
        private int _playerTeam;

        private readonly List<ITargetSelectableView> _availableTargets = new List<ITargetSelectableView>();

        public TeamTargetManager(ITeamManager teamManager, ITargetSelectable shooter, ITargetSelector[] targetSelectors, IUpdateSubscriber updateSubscriber)
            :base(shooter, targetSelectors, updateSubscriber)
        {
            _teamManager = teamManager;
            _playerTeam = _teamManager.TeamInfo(shooter.DestroyableController).TeamId;
        }

        /// <summary>
        /// Non-helper selectors only get targets from other teams or with no team info. The
        /// available list is rebuilt from the given targets on every call.
        /// </summary>
        public override void RefillTarget(List<ITargetSelectableView> targets)
        {
            //наполняем активные пилюльки только проверочными целями
            _availableTargets.Clear();
            for (int i = 0; i < targets.Count; i++)
            {
                // Duplicates are checked only against the available list, so a repeated teammate
                // is colored again.
                if (_availableTargets.Contains(targets[i]))
                {
                    continue;
                }
                TeamMemberInfo targetTeamInfo = _teamManager.TeamInfo(targets[i].Target.DestroyableController);
                // A null team info counts as another team, so such targets remain selectable.
                if ((targetTeamInfo == null) || (targetTeamInfo.TeamId != _playerTeam))
                {
                    _availableTargets.Add(targets[i]);
                }
                else if ((targetTeamInfo != null) && UnitController.Model.IsPlayer)
                {
                    // Teammate views here must be TeamTargetSelectableView, or the cast throws
                    // InvalidCastException.
                    TeamMemberColor targetColor =
                        _teamManager.TeamInfo(targets[i].Target.DestroyableController).Color;
                    ((TeamTargetSelectableView)targets[i]).ShowTeammate(targetColor);
                }
            }
            for (int i = 0; i < TargetSelectors.Length; i++)
            {
                if (TargetSelectors[i].TargetSelectorType == TargetSelectorType.Helper)
                {
                    TargetSelectors[i].RefillTargets(targets); //хелперу нужны все оставшиеся
                }
                else
                {
                    TargetSelectors[i].RefillTargets(_availableTargets);
                }
            }
            // The base call receives the unfiltered list, so teammates marked AutoTarget also
            // enter the base target list.
            base.RefillTarget(targets);
        }

    }
}
