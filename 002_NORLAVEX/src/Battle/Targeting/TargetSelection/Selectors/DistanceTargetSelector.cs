/*
 * Picks the nearest living, visible candidate inside the active weapon's auto range, then drops it
 * if it lies beyond the weapon's off range or too close. The base update calls this only while no
 * target is held.
 */
using NORLAVEX.Core;
using NORLAVEX.Targets;
using UnityEngine;

namespace NORLAVEX.Battle.Targeting.TargetSelection.Selectors
{
	public class DistanceTargetSelector : AutoTargetSelector
	{
		public DistanceTargetSelector(ITargetSelectable shooter, IUpdateSubscriber updateSubscriber) : base(shooter, updateSubscriber)
		{
		}

		public override TargetSelectorType TargetSelectorType => TargetSelectorType.Auto;

		protected override ITargetSelectableView SelectTarget()
		{
			if (TargetSelectableViews == null)
			{
				return null;
			}

			var weapon = UnitController.GetActiveWeapon();
			if (weapon == null)
			{
				return null;
			}

			var attackAreaSqrRange = weapon.WeaponModel.SqrTargetRangeOff;
			var sqrAutoTargetRange = weapon.WeaponModel.SqrAutoTargetRange;
			ITargetSelectableView mostSuitedTarget = null;
			float mostSuitedTargetSqrDistance = float.MaxValue;

			for (var i = 0; i < TargetSelectableViews.Count; i++)
			{
				var targetSelectableView = TargetSelectableViews[i];
				var sqrDistance = Vector2.SqrMagnitude(Shooter.Position - targetSelectableView.Target.Position);

				if (sqrDistance >= sqrAutoTargetRange ||
				    targetSelectableView.Target.Health <= 0f ||
			        !targetSelectableView.Target.Visible)
				{
					continue;
				}

				// The strict comparison keeps the earlier view when distances are equal.
				if (mostSuitedTarget == null || sqrDistance < mostSuitedTargetSqrDistance)
				{
					mostSuitedTarget = TargetSelectableViews[i];
					mostSuitedTargetSqrDistance = sqrDistance;
				}
			}

			// Example: squared distances 4 and 9 with an auto range of 16 pick 4; a
			// SqrTargetRangeOff of 3 then drops that pick. With no candidate the result is null
			// either way.
			if (mostSuitedTargetSqrDistance > attackAreaSqrRange || mostSuitedTargetSqrDistance < 0.3f ||
			    (mostSuitedTarget != null && mostSuitedTarget.Target.Health <= 0f))
			{
				mostSuitedTarget = null;
			}

			return mostSuitedTarget;
		}
	}
}
