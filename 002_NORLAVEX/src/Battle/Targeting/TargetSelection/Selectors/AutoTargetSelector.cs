/*
 * Filters candidate views down to auto-targetable ones. Each update, it keeps the held target
 * until that target leaves the active weapon's auto range, dies or turns invisible. Only then does
 * the subclass's SelectTarget pick a replacement, and each change raises InvokeTargetUpdated.
 */
using System.Collections.Generic;
using System.Linq;
using NORLAVEX.Core;
using NORLAVEX.Targets;

namespace NORLAVEX.Battle.Targeting.TargetSelection.Selectors
{
	public abstract class AutoTargetSelector : TargetSelector
	{
		protected AutoTargetSelector(ITargetSelectable shooter, IUpdateSubscriber updateSubscriber) : base(shooter, updateSubscriber)
		{
		}

		protected override void OnUpdate(float deltaTime)
		{
			if (!Enabled)
			{
				return;
			}

			// When the view skips rotating, no selection runs; the target is cleared and reported
			// every frame unless the view still shoots at it.
			if (UnitController.View.IgnoreRotateToTarget)
			{
				if (!UnitController.View.ShootToTarget)
				{
					SelectedTarget = null;
					InvokeTargetUpdated();
				}

				return;
			}

			var lastTarget = SelectedTarget;

			// A fresh pick that fails the checks below is cleared in the same frame, which raises
			// two notifications.
			if (SelectedTarget == null)
			{
				SelectedTarget = SelectTarget();
			}

			if (!ReferenceEquals(SelectedTarget, lastTarget))
			{
				InvokeTargetUpdated();
			}

			if (SelectedTarget != null)
			{
				var sqrAutoTargetRange = UnitController.GetActiveWeapon().WeaponModel.SqrAutoTargetRange;

				if (UnityEngine.Vector2.SqrMagnitude(Shooter.Position - SelectedTarget.Target.Position) >= sqrAutoTargetRange ||
				    SelectedTarget.Target.Health <= 0f ||
				    !SelectedTarget.Target.Visible)
				{
					SelectedTarget = null;
					InvokeTargetUpdated();
				}
			}
		}

		public override void RefillTargets(IList<ITargetSelectableView> targets)
		{
			var en = targets.Where((view, i) => view.Target.AutoTarget);
			base.RefillTargets(en.ToList());
		}

		protected abstract ITargetSelectableView SelectTarget();
	}
}
