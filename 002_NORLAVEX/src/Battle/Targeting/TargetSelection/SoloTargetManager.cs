using System.Collections.Generic;
using NORLAVEX.Battle.Targeting.TargetSelection.Selectors;
using NORLAVEX.Core;
using NORLAVEX.Targets;

namespace NORLAVEX.Battle.Targeting.TargetSelection
{
    /// <summary>
    /// Target manager of a solo battle: every other target is an enemy, so each selector gets all
    /// of them.
    /// </summary>
    public class SoloTargetManager : TargetManager
    {
        public SoloTargetManager(ITargetSelectable shooter, ITargetSelector[] targetSelectors, IUpdateSubscriber updateSubscriber)
            : base(shooter, targetSelectors, updateSubscriber)
        {
        }

        public override void RefillTarget(List<ITargetSelectableView> targets)
        {
            foreach (var selector in TargetSelectors)
            {
                selector.RefillTargets(targets);
            }

            base.RefillTarget(targets);
        }
    }
}
