using NORLAVEX.Core;
using NORLAVEX.Targets;

namespace NORLAVEX.Battle.Targeting.TargetSelection.Selectors
{
	public class HpTargetSelector : AutoTargetSelector
	{
		public HpTargetSelector(ITargetSelectable shooter, IUpdateSubscriber updateSubscriber) : base(shooter, updateSubscriber)
		{
		}

		public override TargetSelectorType TargetSelectorType =>
			TargetSelectorType.Auto;

		protected override ITargetSelectableView SelectTarget()
		{
			if (TargetSelectableViews == null)
			{
				return null;
			}

			ITargetSelectableView mostSuitedTarget = null;

			// Range, visibility and death are not checked here; the base update drops such a pick
			// in the same frame. Ties keep the earlier view.
			for (var i = 0; i < TargetSelectableViews.Count; i++)
			{
				if (mostSuitedTarget == null || TargetSelectableViews[i].Target.Health < mostSuitedTarget.Target.Health)
				{
					mostSuitedTarget = TargetSelectableViews[i];
				}
			}

			return mostSuitedTarget;
		}
	}
}
