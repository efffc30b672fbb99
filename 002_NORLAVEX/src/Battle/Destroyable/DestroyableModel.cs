/*
 * Holds an object's health and liveness and relays damage and visibility events. Every health
 * change passes through OnHealthChanged, so IsAlive follows the value and DieEvent fires once per
 * fall to zero.
 */
using System;
using NORLAVEX.Battle.Weapon;
using UniRx;
using UnityEngine;

namespace NORLAVEX.Battle.Destroyable
{
    /// <summary>
    /// Health kept in reactive properties; any change of Health to zero or less while alive ends
    /// the object's life and raises DieEvent.
    /// </summary>
    public class DestroyableModel : IDestroyableModel
    {
        /// <summary>
        /// Objects start visible; VisibleChangedEvent fires only on a real change.
        /// </summary>
        private bool _visible = true;

        public DestroyableModel(float health)
        {
            MaxHealth = new ReactiveProperty<float>(health);
            Health = new ReactiveProperty<float>(health);
            IsAlive = health > 0;
            // A UniRx ReactiveProperty pushes its current value on subscribe, so OnHealthChanged
            // runs at once; with health 0 IsAlive is already false and no DieEvent fires at
            // construction.
            Health.Subscribe(OnHealthChanged);
        }

        public event Action<IDestroyableController, float, float, HitType> TakingDamageEvent;
        public event Action<float> TakingDangerZoneDamageEvent;
        public event Action DieEvent;
        public event Action<bool> VisibleChangedEvent;

        public ReactiveProperty<float> Health { get; }
        public ReactiveProperty<float> MaxHealth { get; }
        public bool IsAlive { get; private set; }
        public bool IsPlayer { get; set; }
        public bool IsUnit { get; protected set; }
        public string Name { get; set; }
        public Vector3 SyncVelocity { get; set; }

        public bool Visible
        {
            get => _visible;
            set
            {
                if (_visible == value)
                {
                    return;
                }

                _visible = value;
                VisibleChangedEvent?.Invoke(value);
            }
        }

        public void ChangeHealth(float health)
        {
            Health.Value = health;
        }

        public void NotifyDamageTaken(IDestroyableController damager, float damage, float enhancedFactor, HitType hitType)
        {
            TakingDamageEvent?.Invoke(damager, damage, enhancedFactor, hitType);
        }

        public void NotifyDangerZoneDamageTaken(float damage)
        {
            TakingDangerZoneDamageEvent?.Invoke(damage);
        }

        public void Reset()
        {
            // Set before the value because the property only notifies on a change, so Health
            // already equal to MaxHealth runs no callback; a MaxHealth of 0 or less kills the
            // object again.
            IsAlive = true;
            Health.Value = MaxHealth.Value;
        }

        private void OnHealthChanged(float health)
        {
            if (health > 0f)
            {
                IsAlive = true;
                return;
            }

            // Only the first fall to zero or below raises DieEvent: 30 to -5 fires it, then -5 to
            // -20 does not, until a positive value revives.
            if (!IsAlive)
            {
                return;
            }

            IsAlive = false;
            DieEvent?.Invoke();
        }
    }
}
