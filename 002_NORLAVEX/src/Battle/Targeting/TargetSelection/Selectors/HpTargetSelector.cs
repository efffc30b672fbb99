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

			// Range and visibility are not checked here; the base update drops such a pick
			// in the same frame. Dead views are skipped. Ties keep the earlier view.
			for (var i = 0; i < TargetSelectableViews.Count; i++)
			{
				if (TargetSelectableViews[i].Target.Health <= 0)
				{
					continue;
				}

				if (mostSuitedTarget == null || TargetSelectableViews[i].Target.Health < mostSuitedTarget.Target.Health)
				{
					mostSuitedTarget = TargetSelectableViews[i];
				}
			}

			return mostSuitedTarget;
		}
	}
}
