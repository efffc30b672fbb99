/*
 * Turns the target manager's state into aim descriptions for a shot. A target comes from one of
 * three places: the manager's active target, its helper query, or a scan of the manager's target
 * list by angle and range. CreateAim wraps a found target in a TargetAim. With no target it builds
 * a DirectionAim from the given direction and the animation time fixed at construction.
 */
using UnityEngine;

using NORLAVEX.Battle.Destroyable;
using NORLAVEX.Battle.StealthZone;
using NORLAVEX.Battle.Targeting.TargetSelection;
using NORLAVEX.Targets;

namespace NORLAVEX.Battle.Targeting.Aiming
{
    public class AimController : IAimController
    {
        public float ShootAnimationTime { get; private set; }

        private readonly ITargetManager _targetManager;

        public AimController(ITargetSelectable shooter, ITargetManager targetManager, float shootAnimationTime)
        {
            _targetManager = targetManager;
            ShootAnimationTime = shootAnimationTime;
        }

        public IDestroyableController GetTarget()
        {

            IDestroyableController target = null;

            if (_targetManager.ActiveTarget != null)
            {
                target = _targetManager.ActiveTarget.Target.DestroyableController;
            }

            return target;
        }

        public IDestroyableController GetTargetWithHelper(Vector3 direction, bool hitted)
        {
            var target = _targetManager.GetTargetWithHelper(direction, hitted);
            if (target == null)
            {
                return null;
            }
            return target.Target.DestroyableController;
        }

        /// <summary>
        /// A null target selects direction aiming, and only the DirectionAim carries the animation
        /// time.
        /// </summary>
        public IAim CreateAim(IDestroyableController target, Vector3 direction)
        {
            IAim aim;

            // by target            
            if (target == null)
            {
                aim = new DirectionAim { Target = null, Direction = direction, AnimationTime = ShootAnimationTime};
            }
            else
            {
                aim = new TargetAim { Target = target};
            }

            return aim;
        }

        public IDestroyableController CheckTarget(Vector3 position, Vector3 direction, float distance)
        {
            // Adds 0.1 to the distance before squaring, e.g. 5 becomes 26.01. CheckEnemies then
            // compares this squared value with a squared distance.
            var sqrDist = Mathf.Pow(distance + 0.1f, 2f);
            // The angle limit passed on is a fixed 3 degrees each side of the weapon direction.
            ITargetSelectable target = CheckEnemies(position, direction, 3f, sqrDist);
            return target?.DestroyableController;
        }

        /// <summary>
        /// Returns the first target in list order that lies inside both the angle and the squared
        /// range, not the nearest one. Positions are projected onto the XZ plane.
        /// </summary>
        ITargetSelectable CheckEnemies(Vector3 position, Vector3 weaponDirection, float maxAngle, float range)
        {
            for (int i = 0; i < _targetManager.Targets.Count; i++)
            {
                ITargetSelectable target = _targetManager.Targets[i].Target;
                Vector2 direction = new Vector2(weaponDirection.x, weaponDirection.z);
                // The apex is moved one direction-length behind the shooter. With direction (1,0)
                // from (0,0) it sits at (-1,0), so a target at (4,0) lies at angle 0 and squared
                // distance 25, inside the 26.01 that a distance of 5 gives.
                Vector2 oldPosition = new Vector2(position.x, position.z) - direction;
                Vector2 targetPosition = new Vector2(target.TargetTransform.position.x, target.TargetTransform.position.z);
                float angle = Vector2.Angle(targetPosition - oldPosition, direction);
                float dist = (targetPosition - oldPosition).sqrMagnitude;
                if ((angle <= maxAngle) && (dist <= range))
                {
                    return target;
                }
            }
            return null;
        }

    }

}
