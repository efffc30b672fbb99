using System;
using NORLAVEX.Battle.Weapon;
using UniRx;
using UnityEngine;

namespace NORLAVEX.Battle.Destroyable
{
    /// <summary>
    /// Health state of a destroyable; DieEvent fires once when health first reaches zero.
    /// </summary>
    public interface IDestroyableModel
    {
        /// <summary>
        /// Damager (null when unknown), damage, enhanced factor and hit type of each hit taken.
        /// </summary>
        event Action<IDestroyableController, float, float, HitType> TakingDamageEvent;

        event Action<float> TakingDangerZoneDamageEvent;

        event Action DieEvent;

        event Action<bool> VisibleChangedEvent;

        ReactiveProperty<float> Health { get; }

        ReactiveProperty<float> MaxHealth { get; }

        bool IsAlive { get; }

        bool IsPlayer { get; set; }

        bool IsUnit { get; }

        string Name { get; set; }

        bool Visible { get; set; }

        /// <summary>
        /// Velocity last reported by the network, used to lead shots at the object.
        /// </summary>
        Vector3 SyncVelocity { get; set; }

        void ChangeHealth(float health);

        void NotifyDamageTaken(IDestroyableController damager, float damage, float enhancedFactor, HitType hitType);

        void NotifyDangerZoneDamageTaken(float damage);

        /// <summary>
        /// Restores full health and makes the object alive again.
        /// </summary>
        void Reset();
    }
}
