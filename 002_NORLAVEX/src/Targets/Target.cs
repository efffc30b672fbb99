/*
 * Wraps a destroyable controller as a selectable target. The constructor subscribes to the
 * controller's destroy event and to the model's death, damage, visibility and health changes, then
 * re-raises them as this class's own events. Position, velocity, transforms and health are read
 * through to the controller and model, except that the transform is cached at construction.
 * Dispose removes every subscription the constructor made, so it must be called before the wrapped
 * controller outlives this object.
 */
using System;
using NORLAVEX.Core.Extensions;
using NORLAVEX.Battle.Destroyable;
using NORLAVEX.Battle.Weapon;
using UnityEngine;
using UniRx;

namespace NORLAVEX.Targets
{
    public class Target : ITargetSelectable
    {
        public event Action<IDestroyableController, float> TakingDamageEvent;
        public event Action<float> HealthChangedEvent;
        public event Action<ITargetSelectable> OnDestroyEvent;
        public event Action<bool> AutoTargetEvent;

        /// <summary>
        /// Holds the health subscription so Dispose can end it together with the event handlers.
        /// </summary>
        private readonly CompositeDisposable _compositeDisposable = new CompositeDisposable();
        
        private readonly Transform _transform;
        
        public Target(IDestroyableController destroyableController, bool autoTarget = true)
        {
            AutoTarget = autoTarget;
            DestroyableController = destroyableController;
            
            // The transform is captured once. If the view later swaps its transform, Position
            // still reads this one.
            _transform = DestroyableController.DestroyableView.Transform;
            
            DestroyableController.OnDestroyEvent += OnDestroy;
            DestroyableController.DestroyableModel.DieEvent += OnDieEvent;
            DestroyableController.DestroyableModel.TakingDamageEvent += OnTakingDamage;
            DestroyableController.DestroyableModel.VisibleChangedEvent += OnVisibleChangedEvent;

            // Visible starts true and only changes when the model raises VisibleChangedEvent.
            Visible = true;
            
            DestroyableController.DestroyableModel.Health
                .AsObservable()
                .Subscribe(OnHealthChanged)
                .AddTo(_compositeDisposable);
        }

        private void OnDieEvent()
        {
            // Death always reports auto-target off to AutoTargetEvent listeners; the position
            // argument is ignored.
            SetAutoTarget(false, Vector3.zero);
        }

        /// <summary>
        /// Unity's overloaded null check also returns true for a destroyed transform, so Position
        /// gives (0, 0) after destruction. It returns world X and Z only.
        /// </summary>
        public Vector2 Position => _transform == null ? Vector2.zero : _transform.position.VectorXZ();
        public Vector3 Velocity => DestroyableController.DestroyableModel.SyncVelocity;
        public Transform TargetTransform => DestroyableController.DestroyableView.Target;
        public Transform TargetContainer => DestroyableController.DestroyableView.TargetContainer;
        public IDestroyableController DestroyableController { get; private set; }
        public bool Visible { get; private set; }

        public bool AutoTarget { get; private set; }
        
        public float Health => DestroyableController.DestroyableModel.Health.Value;

        /// <summary>
        /// Only the damager and damage amount are forwarded; the enhanced factor and hit type are
        /// dropped.
        /// </summary>
        private void OnTakingDamage(IDestroyableController damager, float damage, float enhancedFactor, HitType hitType)
        {
            TakingDamageEvent?.Invoke(damager, damage);
        }

        private void OnHealthChanged(float health)
        {
            HealthChangedEvent?.Invoke(health);
        }

        private void OnDestroy()
        {
            OnDestroyEvent?.Invoke(this);
        }

        private void OnVisibleChangedEvent(bool visible)
        {
            Visible = visible;
        }

        public void Dispose()
        {
            DestroyableController.OnDestroyEvent -= OnDestroy;
            DestroyableController.DestroyableModel.DieEvent -= OnDieEvent;
            DestroyableController.DestroyableModel.TakingDamageEvent -= OnTakingDamage;
            DestroyableController.DestroyableModel.VisibleChangedEvent -= OnVisibleChangedEvent;
            // Clear disposes the health subscription and leaves the container usable.
            _compositeDisposable.Clear();
        }

        /// <summary>
        /// This only raises AutoTargetEvent with the flag; the AutoTarget property keeps its
        /// constructor value.
        /// </summary>
        public void SetAutoTarget(bool autoTarget, Vector3 targetPosition)
        {
            AutoTargetEvent?.Invoke(autoTarget);
        }
    }
}
