/*
 * Selects as its target whatever the shooter's own damage lands on. Init, called by injection,
 * subscribes to deal-damage notifications, and dispose unsubscribes. A notification from this
 * shooter with a non-throw weapon runs CheckTarget, which selects the matching view and either
 * starts a two-second timer or leaves the timer off. Each update resets the selection when the
 * target dies, the timer runs out, or, with the timer off, the target leaves the weapon's squared
 * off-range or has no health.
 */
using JetBrains.Annotations;
using Zenject;
using NORLAVEX.Battle.Destroyable;
using NORLAVEX.Battle.Messages;
using NORLAVEX.Battle.Messages.Domain.Notify;
using NORLAVEX.Battle.Unit;
using NORLAVEX.Core;
using NORLAVEX.Targets;
using UnityEngine;

using Design.Model.Enums;

namespace NORLAVEX.Battle.Targeting.TargetSelection.Selectors
{
    public class BulletHitSelector : TargetSelector
    {
        [Inject]
        private readonly IMessageSubscriber _messageSubscriber;

        /// <summary>
        /// Seconds a hit keeps its target selected when that target is out of range or not
        /// auto-targetable.
        /// </summary>
        private const float TimeToOff = 2f;

        private float _timer;
        private bool _activeTimer;

        [CanBeNull]
        private readonly IUnitController _unitController;

        public BulletHitSelector(ITargetSelectable shooter, IUpdateSubscriber updateSubscriber):base(shooter, updateSubscriber)
        {
            _unitController = shooter.DestroyableController as IUnitController;
        }

        public override TargetSelectorType TargetSelectorType => TargetSelectorType.BulletHit;

        [Inject]
        public void Init()
        {
            _messageSubscriber.Subscribe<DealDamageNotify>(OnDealDamageSync);
        }

        protected override void OnDispose()
        {
            _messageSubscriber.Unsubscribe<DealDamageNotify>(OnDealDamageSync);
        }

        protected override void OnUpdate(float deltaTime)
        {
            base.OnUpdate(deltaTime);
            if (SelectedTarget != null)
            {
                // While a throw weapon is active, the selection is held as it is, with no checks.
                if(_unitController.GetActiveWeapon().WeaponModel.WeaponBehavior == WeaponBehavior.Throw)
                    return;
                if (!SelectedTarget.Target.DestroyableController.DestroyableModel.IsAlive)
                {
                    ResetTarget();
                    return;
                }
                if (_activeTimer)
                {
                    _timer -= Time.deltaTime;
                    if (_timer <= 0)
                    {
                        ResetTarget();
                    }
                }
                else
                {
                    // Without a timer, the target stays only while within the squared off-range. A
                    // value of 100 keeps a target at distance 9 (81) and drops one at 11 (121).
                    float sqrTargetRange = UnitController.GetActiveWeapon().WeaponModel.SqrTargetRangeOff;
                    try
                    {
                        if (sqrTargetRange < Vector2.SqrMagnitude(Shooter.Position - SelectedTarget.Target.Position)
                            || SelectedTarget.Target.Health <= 0)
                        {
                            ResetTarget();
                        }
                    }
                    catch (System.Exception e)
                    {
                        Debug.LogError(e.ToString());
                    }

                }
            }
        }

        /// <summary>
        /// Clears the timer flag and the selection, then fires TargetUpdated with a null target.
        /// </summary>
        private void ResetTarget()
        {
            _activeTimer = false;
            SelectedTarget = null;
            InvokeTargetUpdated();
        }

        private void CheckTarget(IDestroyableController target)
        {
            foreach (ITargetSelectableView targetView in TargetSelectableViews)
            {
                if ((targetView.Target.Health > 0) && (targetView.Target.DestroyableController == target))
                {
                    _timer = TimeToOff;
                    float sqrTargetRange = UnitController.GetActiveWeapon().WeaponModel.SqrTargetRangeOff;
                    // A target in range and auto-targetable is held with no timer. Otherwise the
                    // two-second timer starts, and each further hit refreshes it.
                    if ((sqrTargetRange >= Vector2.SqrMagnitude(Shooter.Position - targetView.Target.Position))
                        && targetView.Target.AutoTarget)
                    {
                        _activeTimer = false;
                    }
                    else
                    {
                        _activeTimer = true;
                    }

                    // The event fires only when the target changes, so repeated hits on the same
                    // target just refresh the timer.
                    if (SelectedTarget != targetView)
                    {
                        SelectedTarget = targetView;
                        InvokeTargetUpdated();
                    }
                }
            }
        }

        private void OnDealDamageSync(DealDamageNotify dealDamageNotify)
        {
            if ((dealDamageNotify.Shooter == Shooter.DestroyableController) && (_unitController != null) && (_unitController.GetActiveWeapon().WeaponModel.WeaponBehavior != WeaponBehavior.Throw))
            { // выбор нового
                CheckTarget(dealDamageNotify.Target);
            }
        }
    }
}
