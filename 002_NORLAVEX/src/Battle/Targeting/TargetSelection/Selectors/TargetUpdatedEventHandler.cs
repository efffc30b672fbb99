/*
 * Callback signature that carries the selector, the chosen target view, a distance and the
 * selector kind.
 */
using NORLAVEX.Targets;

namespace NORLAVEX.Battle.Targeting.TargetSelection.Selectors
{
    public delegate void TargetUpdatedEventHandler(ITargetSelector targetSelector, ITargetSelectableView target, float dist, TargetSelectorType type);
}
