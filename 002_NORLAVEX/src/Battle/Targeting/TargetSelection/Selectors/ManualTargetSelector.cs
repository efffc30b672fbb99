/*
 * Picks a target along the direction the local unit is aiming, but only while aim is held. The
 * constructor hooks the weapon manager's aim activate and deactivate events, which set and clear a
 * flag. While enabled, aiming and in direction-shot mode, each update refreshes a near-target list
 * every 0.2 seconds. It then scores those candidates by distance and by angle to the aim
 * direction. Releasing aim drops a selected target that is not auto-targetable.
 */
using System.Collections.Generic;
using UnityEngine;
using NORLAVEX.Battle.Unit;
using NORLAVEX.Battle.Weapon;
using NORLAVEX.Targets;
using Design.Model.Enums;

using NORLAVEX.Core;
using NORLAVEX.Targets.Pointers;

namespace NORLAVEX.Battle.Targeting.TargetSelection.Selectors
{
    public class ManualTargetSelector : TargetSelector
    {
        /// <summary>
        /// Targets within the squared max range. RecalculateTargets rebuilds this list at most once
        /// per TimeToRecalculateTargets, and CheckEnemies scores only these entries.
        /// </summary>
        private List<ITargetSelectableView> NearestTargets = new List<ITargetSelectableView>();

        private bool _aimActivated;
        private LocalUnitController _localUnitController;
        private float _timerToRecalculateTargets;

        private const float TimeToRecalculateTargets = 0.2f;

        public ManualTargetSelector(ITargetSelectable shooter, IUpdateSubscriber updateSubscriber):base(shooter, updateSubscriber)
        {
            // The shooter's unit controller must be a LocalUnitController here, because its weapon
            // manager is used at once.
            _localUnitController = UnitController as LocalUnitController;
            _localUnitController.WeaponManager.AimActivateEvent += OnAimActivate;
            _localUnitController.WeaponManager.AimDeactivateEvent += OnAimDeactivate;
        }

        public override TargetSelectorType TargetSelectorType => TargetSelectorType.Manual;

        protected override void OnUpdate(float deltaTime)
        {
            base.OnUpdate(deltaTime);
            if (!Enabled)
            {
                return;
            }

            if (!IsAvailable())
            {
                return;
            }

            CheckTargets();
        }

        protected override void OnDispose()
        {
            if (_localUnitController != null)
            {
                _localUnitController.WeaponManager.AimActivateEvent -= OnAimActivate;
                _localUnitController.WeaponManager.AimDeactivateEvent -= OnAimDeactivate;
            }

            base.OnDispose();
        }

        private void OnAimActivate(IWeaponController weaponController)
        {
            _aimActivated = true;
        }

        /// <summary>
        /// An auto-targetable selection survives aim release; any other selection is cleared and
        /// reported.
        /// </summary>
        private void OnAimDeactivate(IWeaponController weaponController, bool afterShoot)
        {
            _aimActivated = false;
            if ((SelectedTarget != null) && !SelectedTarget.Target.AutoTarget)
            {
                SelectedTarget = null;
                InvokeTargetUpdated();
            }
        }

        bool IsAvailable()
        {
            return _aimActivated;
        }

        void CheckTargets()
        {
            if (!UnitController.WeaponPointer.IsDirectionShoot)
            {
                return;
            }
            IWeaponModel weaponModel = UnitController.GetActiveWeapon().WeaponModel;
            // The range is the larger of MaxRange squared and the squared auto-target range plus
            // 2. For example, MaxRange 5 and 30 give max(25, 32) = 32.
            float sqrMaxRange = Mathf.Max(weaponModel.MaxRange * weaponModel.MaxRange, weaponModel.SqrAutoTargetRange + 2);
            _timerToRecalculateTargets -= Time.deltaTime;
            if (_timerToRecalculateTargets <= 0)
            {
                _timerToRecalculateTargets = TimeToRecalculateTargets;
                RecalculateTargets(sqrMaxRange);
            }
            // Half the weapon angle is the limit on each side. The pick is recomputed every
            // update, even between list refreshes.
            ITargetSelectableView target = CheckEnemies(UnitController.GetActiveWeapon().WeaponModel.Angle / 2f, sqrMaxRange);
            if (SelectedTarget != target)
            {
                SelectedTarget = target;
                if (SelectedTarget != null)
                {
                    float sqrDist = Vector2.SqrMagnitude(Shooter.Position - SelectedTarget.Target.Position);
                    // HideTarget is set from whether the chosen target lies beyond the squared
                    // range. InvokeTargetUpdated then reports any change, including a change to
                    // null.
                    if (sqrDist > sqrMaxRange)
                    { // подключаем на тот случай, если юнит зашорти
                        target.HideTarget(true);
                    }
                    else
                    {
                        target.HideTarget(false);
                    }
                }
                InvokeTargetUpdated();
            }
        }

        void RecalculateTargets(float range)
        {
            NearestTargets.Clear();
            for (int i = 0; i < TargetSelectableViews.Count; i++)
            {
                ITargetSelectableView targetSelectableView = TargetSelectableViews[i];
                if (targetSelectableView == null)
                {
                    continue;
                }
                float sqrDist = Vector2.SqrMagnitude(Shooter.Position - targetSelectableView.Target.Position);
                if (sqrDist <= range)
                {
                    NearestTargets.Add(targetSelectableView);
                }
            }
        }

        /// <summary>
        /// Keeps the candidate with the highest score among those within range and inside the angle
        /// limit. A score must exceed 0 to win, and null means no candidate qualified.
        /// </summary>
        ITargetSelectableView CheckEnemies(float maxAngle, float range)
        {
            float calcLoss = 0;
            ITargetSelectableView activeEnemy = null;

            for (int i = 0; i < NearestTargets.Count; i++)
            {
                ITargetSelectableView target = NearestTargets[i];
                Vector2 direction = new Vector2(UnitController.WeaponPointer.Direction.x, UnitController.WeaponPointer.Direction.z);
                float angle = Vector2.Angle(target.Target.Position - (Shooter.Position - direction), direction);

                float sqrDist = Vector2.SqrMagnitude(Shooter.Position - target.Target.Position);
                if (sqrDist <= range)
                {

                    // The squared distance as a fraction of the squared range, from 0 to 1.
                    float sqrRange = (sqrDist / range);
                    float lerpMaxAngle = maxAngle;
                    
                    // Below a fraction of 0.5, the allowed angle is interpolated from 20 degrees
                    // at the shooter up to maxAngle at 0.5. With maxAngle 30 and a fraction of
                    // 0.25, it is 25 degrees.
                    if (sqrRange < 0.5f)
                    {
                        lerpMaxAngle = Mathf.LerpAngle(20f, maxAngle, sqrRange / 0.5f);
                    }
                        

                    // Each term grows as the target gets nearer or more centred. A fraction of
                    // 0.25 and an angle of 5 out of 25 score 0.75 + 0.8 = 1.55.
                    float loss = (1 - sqrRange) + (1 - (angle / lerpMaxAngle));

                    if ((angle <= lerpMaxAngle) && (calcLoss < loss))
                    {
                        calcLoss = loss; 
                        activeEnemy = target;
                    }
                }
            }

            return activeEnemy;
        }

    }
}
