using NORLAVEX.Core;
using NORLAVEX.Targets;
using UnityEngine;

namespace NORLAVEX.Battle.Targeting.TargetSelection.Selectors
{
    /// <summary>
    /// Finds what a shot fired along a direction meets: the nearest live, visible target within
    /// the weapon's range whose bearing is inside the cone. A hit uses half the weapon angle as the
    /// cone, a graze only a narrow line. It never selects on its own, it only answers GetTarget.
    /// </summary>
    public class TargetHelper : TargetSelector
    {
        private const float GrazeAngle = 3f;

        public TargetHelper(ITargetSelectable shooter, IUpdateSubscriber updateSubscriber) : base(shooter, updateSubscriber)
        {
        }

        public override TargetSelectorType TargetSelectorType => TargetSelectorType.Helper;

        public ITargetSelectableView GetTarget(Vector3 direction, bool hitted)
        {
            var weapon = UnitController?.GetActiveWeapon();
            if (weapon == null)
            {
                return null;
            }

            var weaponModel = weapon.WeaponModel;
            var sqrMaxRange = weaponModel.MaxRange * weaponModel.MaxRange;
            var maxAngle = hitted ? weaponModel.Angle / 2f : GrazeAngle;
            var shotDirection = new Vector2(direction.x, direction.z);

            ITargetSelectableView nearest = null;
            var nearestSqrDistance = float.MaxValue;
            foreach (var view in TargetSelectableViews)
            {
                if (view.Target.Health <= 0f || !view.Target.Visible)
                {
                    continue;
                }

                var toTarget = view.Target.Position - Shooter.Position;
                var sqrDistance = toTarget.sqrMagnitude;
                if (sqrDistance > sqrMaxRange || sqrDistance >= nearestSqrDistance)
                {
                    continue;
                }

                if (Vector2.Angle(toTarget, shotDirection) <= maxAngle)
                {
                    nearest = view;
                    nearestSqrDistance = sqrDistance;
                }
            }

            return nearest;
        }
    }
}
