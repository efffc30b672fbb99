/*
 * Base for target selectors. It holds the selectable target views, the current selection and an
 * enabled flag, and it hooks OnUpdate to the update subscriber from construction until Dispose.
 * Subclasses fill in OnUpdate and OnDispose, set SelectedTarget, and call InvokeTargetUpdated to
 * report a selection with its squared distance. Views leave the list when their target raises its
 * destroy event.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using NORLAVEX.Battle.Unit;
using NORLAVEX.Core;
using NORLAVEX.Targets;


namespace NORLAVEX.Battle.Targeting.TargetSelection.Selectors
{
    public abstract class TargetSelector : ITargetSelector
    {
        protected List<ITargetSelectableView> TargetSelectableViews { get; set; }
        private readonly ITargetSelectable _shooter;
        private readonly IUpdateSubscriber _updateSubscriber;

        private bool _enable;
        private ITargetSelectableView _selectedTarget;

        protected TargetSelector(ITargetSelectable shooter, IUpdateSubscriber updateSubscriber)
        {
            TargetSelectableViews = new List<ITargetSelectableView>();
            _shooter = shooter;
            UnitController = shooter.DestroyableController as IUnitController;
            Enabled = true;
            _updateSubscriber = updateSubscriber;
            _updateSubscriber.UpdateEvent += OnUpdate;
        }

        public ITargetSelectable Shooter => _shooter;

        public event TargetUpdatedEventHandler TargetUpdated;

        protected IUnitController UnitController { get; }

        public bool Enabled
        {
            get => _enable;
            set
            {
                // Disabling clears the selection first; enabling leaves the selection as it is.
                if (!value)
                {
                    SelectedTarget = null;
                }

                _enable = value;
            }
        }

        public ITargetSelectableView SelectedTarget
        {
            get => _selectedTarget;
            set
            {
                _selectedTarget = value;
                // Any newly set selection is un-hidden, so a caller that wants it hidden must call
                // HideTarget after assigning.
                _selectedTarget?.HideTarget(false);
            }
        }

        public abstract TargetSelectorType TargetSelectorType { get; }

        /// <summary>
        /// A null list leaves the current views untouched. Otherwise the list is replaced by the
        /// selectable entries, skipping duplicates, and each added view's target gets a destroy
        /// handler.
        /// </summary>
        public virtual void RefillTargets([CanBeNull]IList<ITargetSelectableView> targets)
        {
            if (targets == null)
            {
                return;
            }
            TargetSelectableViews.Clear();
            foreach (ITargetSelectableView target in targets.Where(target => target.Selectable))
            {
                if (!TargetSelectableViews.Contains(target))
                {
                    TargetSelectableViews.Add(target);
                    target.Target.OnDestroyEvent += OnTargetDestroy;
                }
            }
        }

        protected void OnTargetDestroy(ITargetSelectable targetSelectable)
        {
            int index = TargetSelectableViews.FindIndex(view=> view.Target == targetSelectable);
            if (index >= 0)
            {
                RemoveTargetAt(index);
            }
        }

        public void Dispose()
        {
            _updateSubscriber.UpdateEvent -= OnUpdate;
            OnDispose();
        }

        protected void InvokeTargetUpdated()
        {
            if (TargetUpdated != null)
            {
                // With a selection, listeners get it along with the squared distance between
                // shooter and target positions; otherwise they get null and 0.
                if ((Shooter != null) && (SelectedTarget != null))
                {
                    float sqrRange = UnityEngine.Vector2.SqrMagnitude(Shooter.Position - _selectedTarget.Target.Position);
                    TargetUpdated.Invoke(this, _selectedTarget, sqrRange, TargetSelectorType);
                }
                else
                {
                    TargetUpdated.Invoke(this, null, 0, TargetSelectorType);
                }
            }
        }

        protected virtual void OnUpdate(float deltaTime) { }

        protected virtual void OnDispose() { }
        
        /// <summary>
        /// Unhooks the destroy handler before removing the view, so a removed view raises no
        /// further calls here.
        /// </summary>
        private void RemoveTargetAt(int index)
        {
            ITargetSelectableView targetView = TargetSelectableViews[index];
            if (targetView != null)
            {
                targetView.Target.OnDestroyEvent -= OnTargetDestroy;
                TargetSelectableViews.RemoveAt(index);
            }
        }
    }
}
