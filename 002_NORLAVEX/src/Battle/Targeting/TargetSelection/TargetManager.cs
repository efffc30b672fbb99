/*
 * Coordinates the shooter's target selectors. It listens to each selector's TargetUpdated, keeps a
 * single active target, and enables only the selector of the current type. The type follows the
 * weapon pointer's direction-shot flag: Manual while the flag is set, Auto otherwise. A
 * Helper-type selector, if present, also answers direct helper queries. Each frame it shows or
 * deactivates listed views by health, visibility and auto-target range, and it drops the active
 * target once that target is no longer visible or is destroyed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using UnityEngine;

using Zenject;

using NORLAVEX.Core;
using NORLAVEX.Squad.Model;
using NORLAVEX.Targets;
using NORLAVEX.Targets.Pointers;

using NORLAVEX.Battle.Destroyable;
using NORLAVEX.Battle.Squad;
using NORLAVEX.Battle.Targeting.TargetSelection.Selectors;
using NORLAVEX.Battle.Unit;
using NORLAVEX.Battle.Weapon;

namespace NORLAVEX.Battle.Targeting.TargetSelection
{
    /// <summary> Класс контролирует инфу с ITargetSelector-ов и управляет их активностью </summary>
    public abstract class TargetManager : ITargetManager
    {
        protected readonly IUnitController UnitController;
        protected readonly ITargetSelector[] TargetSelectors;
        protected readonly TargetHelper TargetHelper;

        private readonly IUpdateSubscriber _updateSubscriber;
        /// <summary>
        /// Views of auto-targetable targets, added by RefillTarget without duplicates. The
        /// per-frame pass and ClearTarget walk this list.
        /// </summary>
        [NotNull]
        public List<ITargetSelectableView> Targets { get; }
        public ITargetSelectable Shooter { get; private set; }
        public ITargetSelectableView ActiveTarget { get; set; }


        public TargetManager(ITargetSelectable shooter, ITargetSelector[] targetSelectors, IUpdateSubscriber updateSubscriber)
        {
            Targets = new List<ITargetSelectableView>();
            Shooter = shooter;
            UnitController = shooter.DestroyableController as IUnitController;
            TargetSelectors = targetSelectors;
            for (int i = 0; i < TargetSelectors.Length; i++)
            {
                TargetSelectors[i].TargetUpdated += OnTargetUpdated;
                // If several selectors have Helper type, the last one found is used. With none,
                // TargetHelper stays null and GetTargetWithHelper returns null.
                if (TargetSelectors[i].TargetSelectorType == TargetSelectorType.Helper)
                {
                    TargetHelper = TargetSelectors[i] as TargetHelper;
                }
            }
            _updateSubscriber = updateSubscriber;
            _updateSubscriber.UpdateEvent += OnUpdateEvent;
        }


        public ITargetSelectableView GetTargetWithHelper(Vector3 direction, bool hitted)
        {
            return TargetHelper?.GetTarget(direction, hitted);
        }

        // Ручное отключение Автонаведения --------------
        bool _isManual;
        private float _lastUpdate;

        private void OnUpdateEvent(float time)
        {
            // A missing unit controller or a dead unit skips the whole frame.
            if (!(UnitController?.Model.IsAlive ?? false))
            {
                return;
            }

            if (UnitController?.WeaponPointer != null)
            {
                bool chageDirectionShoot = UnitController.WeaponPointer.IsDirectionShoot;
                // Selectors switch only when the flag changes, and the current active target
                // carries over to the newly enabled selector.
                if (chageDirectionShoot != _isManual)
                {
                    _isManual = chageDirectionShoot;
                    TargetSelectorType targetType = _isManual ? TargetSelectorType.Manual : TargetSelectorType.Auto;
                    TargetSelectorEnable(targetType, ActiveTarget);
                }
                if (ActiveTarget != null)
                {
                    ActiveTarget.Show(true);
                    //если эта цель сокрылась - сбрасываем таргет
                    if (!ActiveTarget.Target.Visible)
                    {
                        // A target that stops being visible is released: auto-aim is turned off
                        // and its destroy handler is removed before it is cleared.
                        Shooter.SetAutoTarget(false, Vector3.zero);
                        ActiveTarget.Target.OnDestroyEvent -= OnTargetDestroyed;
                        ActiveTarget = null;
                    }
                }
            }
            

            if (_lastUpdate + 0.0f < Time.realtimeSinceStartup && TargetSelectors.Length > 0)
            {
                _lastUpdate = Time.realtimeSinceStartup;
                // Squared once so distances compare without square roots; a range of 10 gives 100.
                float autoTargetRange = UnitController.GetActiveWeapon().WeaponModel.AutoTargetRangeOn;
                float sqrAutoTargetRange = autoTargetRange * autoTargetRange;
                foreach (ITargetSelectableView targetView in Targets)
                {
                    float sqrDist = Vector2.SqrMagnitude(Shooter.Position - targetView.Target.Position);
                    // The active target stays shown at any distance. Other targets are deactivated
                    // at or beyond the auto-target range, and any target with no health or not
                    // visible is deactivated, active or not.
                    if (((targetView != ActiveTarget) && (sqrDist >= sqrAutoTargetRange))
                        || (targetView.Target.Health <= 0) || !targetView.Target.Visible)
                    {
                        targetView.Deactivate();
                    }
                    else
                    {
                        targetView.Show(ActiveTarget == targetView);
                    }
                }
            }
        }
        

        public virtual void RefillTarget(List<ITargetSelectableView> targets)
        {
            // Appends only views that are not already listed and are marked AutoTarget; existing
            // entries are never removed here.
            Targets.AddRange(targets.Where(view => !Targets.Contains(view)
                                                   && view.Target.AutoTarget));
        }


        public void ClearTarget()
        {
            // Reporting a null Auto update releases the active target and switches selectors to
            // Auto with no target passed on. Every listed view is then deactivated.
            OnTargetUpdated(null, null, 0f, TargetSelectorType.Auto);
            foreach (ITargetSelectableView targetView in Targets)
            {
                targetView.Deactivate();
            }
        }


        public void Dispose()
        {
            for (int i = 0; i < TargetSelectors.Length; i++)
            {
                TargetSelectors[i].TargetUpdated -= OnTargetUpdated;
                TargetSelectors[i].Dispose();
            }
            _updateSubscriber.UpdateEvent -= OnUpdateEvent;
        }

        private void OnTargetUpdated(ITargetSelector targetSelector, ITargetSelectableView target, float dist, TargetSelectorType type)
        {
            // The previous active target is released first: auto-aim off, view deactivated,
            // destroy handler removed.
            if (ActiveTarget != null)
            {
                Shooter.SetAutoTarget(false, Vector3.zero);
                ActiveTarget.Deactivate();
                ActiveTarget.Target.OnDestroyEvent -= OnTargetDestroyed;
            }
            // A target with no health counts as none, so ActiveTarget becomes null.
            if (target != null && target.Target.Health > 0)
            {
                Shooter.SetAutoTarget(true, target.Target.TargetTransform.position);
                target.Show(true);
                target.Target.OnDestroyEvent += OnTargetDestroyed;
            }
            else
            {
                target = null;
            }
            ActiveTarget = target;

            //выбранная пилашка должна отсеиваться
            if (_isManual || type == TargetSelectorType.Manual)
            {
                // In manual mode, or for a Manual report, the target is not handed on to the
                // enabled selector.
                target = null;
            }
            // With no active target outside manual mode, control returns to the Auto selector,
            // whichever type reported.
            if ((ActiveTarget == null) && !_isManual)
            {
                type = TargetSelectorType.Auto;
            }
            TargetSelectorEnable(type, target);
        }

        private void OnTargetDestroyed(ITargetSelectable targetSelectable)
        {
            ClearTarget();
        }

        /// <summary>
        /// Disables and clears every selector of another type. A selector of the given type that is
        /// already enabled is left alone. A disabled one is enabled and given the target, and the
        /// target keeps the hidden state read before the loop, since assigning SelectedTarget
        /// un-hides it.
        /// </summary>
        private void TargetSelectorEnable(TargetSelectorType type, ITargetSelectableView target)
        {
            bool targetHide = false;
            if (target != null)
            {
                targetHide = target.HidedTarget;
            }

            for (int i = 0; i < TargetSelectors.Length; i++)
            {
                ITargetSelector targetSelector = TargetSelectors[i];
                if (targetSelector.TargetSelectorType != type)
                {
                    targetSelector.Enabled = false;
                    targetSelector.SelectedTarget = null;
                    continue;
                }
                if (targetSelector.Enabled)
                {
                    continue;
                }
                targetSelector.Enabled = true;
                targetSelector.SelectedTarget = target;
                if (target != null)
                {
                    targetSelector.SelectedTarget.HideTarget(targetHide);
                }
            }
        }
    }
}
