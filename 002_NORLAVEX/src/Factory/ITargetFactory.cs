/*
 * Declares targeting builders: a selectable view for a target with a name, and target managers for
 * a shooter that take an update subscriber.
 */
using NORLAVEX.Battle.Targeting.TargetSelection;
using NORLAVEX.Targets;
using UnityEngine;
using NORLAVEX.Core;

namespace NORLAVEX.Factory
{
    public interface ITargetFactory
    {
        /// <summary>
        /// Creates TargetSelectableView
        /// </summary>
        /// <returns> targetSelectable </returns>
        ITargetSelectableView CreateTargetSelectableView(ITargetSelectable target, string name);
        ITargetManager CreateTargetManager(ITargetSelectable shooter, IUpdateSubscriber updateSubscriber);
        /// <summary>
        /// Has the same signature as CreateTargetManager, so callers choose the empty variant by
        /// method name, not by argument.
        /// </summary>
        ITargetManager CreateEmptyTargetManager(ITargetSelectable shooter, IUpdateSubscriber updateSubscriber);
    }
}
