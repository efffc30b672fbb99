/*
 * Decides the outcome of each shot a unit fires and reports it through events. Shoot reads the
 * unit's weapon pointer and active weapon, asks the aim controller for a target, and rolls a hit
 * chance from accuracy, enhancement and distance; on a miss it fires a scratch shot in a randomly
 * spread direction. On a hit, ShootTarget rolls the critical and graze chances and raises
 * WeaponShootEvent with the resulting hit type. The other events carry no logic here: other
 * components raise them through the matching Invoke methods. All randomness comes from
 * UnityEngine.Random.
 */
using System;
using Design.Model.Enums;
using NORLAVEX.Battle.Attributes;
using NORLAVEX.Battle.Targeting.Aiming;
using NORLAVEX.Battle.Weapon;
using NORLAVEX.Targets.Pointers;
using UnityEngine;
using IDestroyableController = NORLAVEX.Battle.Destroyable.IDestroyableController;
using Random = UnityEngine.Random;

namespace NORLAVEX.Battle.Unit
{
    public class WeaponManager : IWeaponManager, IUnitWeaponManager
    {
        public event Action<WeaponShootData> WeaponShootEvent;
        public event Action<IWeaponModel> EmptyMagazineShootEvent;
        public event Action<IWeaponModel> EmptyAmmoShootEvent;
        public event Action<int> WeaponSlotSwitchEvent;
        public event Action NoTargetEvent;
        public event Action<IWeaponController> AimActivateEvent;
        public event Action<IWeaponController, bool> AimDeactivateEvent;
        public event Action ReloadWeaponBeginEvent;
        public event Action ReloadWeaponCancelEvent;
        public event Action<int> ReloadWeaponFinishEvent;

        private readonly IUnitController _unitController;

        public WeaponManager(IUnitController unitController)
        {
            _unitController = unitController;
        }

        /// <summary>
        /// These helpers only raise their events, and the null-conditional call does nothing when
        /// there are no subscribers.
        /// </summary>
        public void InvokeEmptyMagazineShootEvent(IWeaponModel weaponModel)
        {
            EmptyMagazineShootEvent?.Invoke(weaponModel);
        }

        public void InvokeEmptyAmmoShootEvent(IWeaponModel weaponModel)
        {
            EmptyAmmoShootEvent?.Invoke(weaponModel);
        }

        public void InvokeWeaponReloadBeginEvent()
        {
            ReloadWeaponBeginEvent?.Invoke();
        }

        public void InvokeWeaponReloadFinishEvent(int ammo)
        {
            ReloadWeaponFinishEvent?.Invoke(ammo);
        }

        public void InvokeWeaponReloadCancelEvent()
        {
            ReloadWeaponCancelEvent?.Invoke();
        }

        public void InvokeWeaponSlotSwitchEvent(int index)
        {
            WeaponSlotSwitchEvent?.Invoke(index);
        }

        public void InvokeAimActivateEvent(IWeaponController weaponController)
        {
            AimActivateEvent?.Invoke(weaponController);
        }

        public void InvokeAimDeactivateEvent(IWeaponController weaponController, bool cancel)
        {
            AimDeactivateEvent?.Invoke(weaponController, cancel);
        }

        public void Shoot(IAimController aimController)
        {
            // The pointer state, direction and enhance factor are captured before the pointer is
            // reset. A null pointer means an auto shot with the forward direction and no
            // enhancement.
            var currentWeaponPointer = _unitController.WeaponPointer;
            var currentWeaponController = _unitController.GetActiveWeapon();
            var isDirectionShoot = currentWeaponPointer?.IsDirectionShoot ?? false;
            var direction = GetDirection(currentWeaponPointer);
            var enhanceFactor = GetEnhanceFactor(currentWeaponPointer);

            currentWeaponPointer?.Reset(false);
            
            IDestroyableController target = null;
            var sqrDistance = 0f;
            
            target = aimController.GetTarget();

            // Distance is measured whenever there is a target, so both auto and directional shots
            // get the distance bonus only from their real range.
            if (target != null)
            {
                sqrDistance = Vector3.SqrMagnitude(
                    target.DestroyableView.Transform.position - _unitController.View.BodyTransform.position);
                if (!isDirectionShoot)
                {
                    // Auto shots turn the unit's container toward the target, while directional
                    // shots keep their aimed facing.
                    _unitController.View.TransformContainer.forward = (target.DestroyableView.Transform.position - _unitController.View.Transform.position).normalized;
                }
            }

            if (!IsTargetHit(currentWeaponController, enhanceFactor, isDirectionShoot, sqrDistance))
            {
                // On a miss, the yaw is spread at random within half the dismiss angle either way.
                // For example, a DismissAngle of 10 gives -5 to 5 degrees. Whatever the helper
                // finds along that direction is reported as a scratch.
                var angle = currentWeaponController.WeaponModel.DismissAngle / 2f;
                var dismissAngle = Quaternion.Euler(new Vector3(0f, Random.Range(-angle, angle), 0f));
                var shootDirection = dismissAngle * direction;

                target = aimController.GetTargetWithHelper(shootDirection, false);
                InvokeWeaponShootEvent(aimController, shootDirection, target, enhanceFactor, HitType.Scratch);

                return;
            }

            // Auto shots, and directional shots without an aim target, search again along the shot
            // direction with the helper flag set to true.
            if (!isDirectionShoot || target == null)
            {
                target = aimController.GetTargetWithHelper(direction, true);
            }

            ShootTarget(isDirectionShoot, aimController, target, currentWeaponController, direction, enhanceFactor);
        }

        private void ShootTarget(bool directional, IAimController aimController,
            IDestroyableController target, IWeaponController activeWeapon, Vector3 direction, float enhancedFactor)
        {
            var hitType = HitType.Standard;

            if (target != null)
            {
                if (IsCriticalHit(directional, activeWeapon))
                {
                    hitType = HitType.Critical;
                }

                var sqrDistance =
                    Vector3.SqrMagnitude(target.DestroyableView.Transform.position - _unitController.View.BodyTransform.position);

                // The graze roll comes after the critical roll, so a graze on a close target
                // replaces a critical.
                if (IsGrazeHit(activeWeapon, sqrDistance))
                {
                    hitType = HitType.Scratch;
                }
            }
            else
            {
                // With no target, a standard shot still fires, spread by up to 2 degrees of yaw
                // either way.
                var angle = 2f;
                var dismissAngle = Quaternion.Euler(new Vector3(0f, Random.Range(-angle, angle), 0f));
                direction = dismissAngle * direction;
            }

            InvokeWeaponShootEvent(aimController, direction, target, enhancedFactor, hitType);
        }

        private Vector3 GetDirection(IWeaponPointer weaponPointer)
        {
            if (weaponPointer == null)
            {
                return _unitController.View.TransformContainer.forward;
            }

            if (!weaponPointer.IsDirectionShoot)
            {
                return _unitController.View.TransformContainer.forward;
            }

            return weaponPointer.FireDirection;
        }

        /// <summary>
        /// Only a directional pointer supplies an enhance factor, its Result; auto shots use 0.
        /// </summary>
        private float GetEnhanceFactor(IWeaponPointer weaponPointer)
        {
            if (weaponPointer == null)
            {
                return 0f;
            }

            if (!weaponPointer.IsDirectionShoot)
            {
                return 0f;
            }

            return weaponPointer.Result;
        }

        private bool IsCriticalHit(bool directional, IWeaponController weapon)
        {
            var randomFactor = Random.Range(0f, 1f);
            var criticalFactor = weapon.WeaponModel.CriticalHitChance;
            
            // Directional shots use the aimed critical chance instead of the auto one. The roll
            // succeeds when the chance exceeds a uniform value in 0..1.
            if (directional)
            {
                criticalFactor = weapon.WeaponModel.AimCriticalHitChance;
            }
            
            return criticalFactor > randomFactor;
        }

        private bool IsGrazeHit(IWeaponController weapon, float sqrDistance)
        {
            var hitDistance = weapon.WeaponModel.ScratchHitDistance;

            // Squared distances are compared to avoid a square root. Only targets nearer than
            // ScratchHitDistance can graze.
            if (sqrDistance < hitDistance * hitDistance)
            {
                var randomFactor = Random.Range(0f, 1f);

                return weapon.WeaponModel.ScratchHitChance > randomFactor;
            }

            return false;
        }

        private bool IsTargetHit(IWeaponController weapon, float enhancedFactor, bool directional, float sqrTargetDistance)
        {
            var randomFactor = Random.Range(0f, 1f);
            var enhancedBonus = 0f;

            // Enhancement adds accuracy only for Accuracy-type weapons. For example, a factor of
            // 0.5 with EnhancedShotBonus 0.2 adds 0.1.
            if (weapon.WeaponModel.EnhancedType == WeaponEnhancedType.Accuracy)
            {
                enhancedBonus = enhancedFactor * weapon.WeaponModel.EnhancedShotBonus;
            }

            var hitFactor = weapon.WeaponModel.AutoTargetAccuracy;
            
            if (directional)
            {
                hitFactor = weapon.WeaponModel.AimAccuracy;
            }
            
            var distanceFactor = 0f;

            // The distance bonus applies only below a squared distance of 25, that is within 5
            // units. With MaxRange 10 and a target 4 units away, per is 16/100 = 0.16 and the
            // bonus is 0.3 + 0.7 * 0.84 = 0.888. Below a tenth of the squared range, about 3.16
            // units here, the bonus is 1.
            if (sqrTargetDistance < 25f)
            {
                var targetMaxRange = weapon.WeaponModel.MaxRange * weapon.WeaponModel.MaxRange;
                var per = sqrTargetDistance / targetMaxRange;
                distanceFactor = Mathf.Lerp(0.3f, 1f, 1f - per);

                if (per < 0.1f)
                {
                    distanceFactor = 1f;
                }
            }

            // Accuracy, enhancement and the distance bonus are summed and compared with one roll,
            // so a total above 1 always hits.
            hitFactor += enhancedBonus;
            hitFactor += distanceFactor;
            
            return hitFactor > randomFactor;
        }

        private void InvokeWeaponShootEvent(IAimController aimController, 
            Vector3 direction, IDestroyableController target, float enhancedFactor, HitType hitType)
        {
            // The first flag is true when either this shot has a target or the aim controller
            // currently holds one.
            var weaponShootData = 
                new WeaponShootData(target != null || aimController.GetTarget() != null, target, enhancedFactor, direction, hitType);
            WeaponShootEvent?.Invoke(weaponShootData);
        }
    }
}
