/*
 * A disposable target that raises events for damage, health changes, destruction and auto-target
 * toggling, and exposes its position, velocity, transforms, health and visibility.
 */
using System;
using UnityEngine;
using NORLAVEX.Battle.Destroyable;

namespace NORLAVEX.Targets
{
    public interface ITargetSelectable : IDisposable
    {
        event Action<IDestroyableController, float> TakingDamageEvent;
        event Action<float> HealthChangedEvent;

        event Action<ITargetSelectable> OnDestroyEvent;
        event Action<bool> AutoTargetEvent;

        /// <summary>
        /// Position is a Vector2 while Velocity is a Vector3, so callers combining them must
        /// convert between the two.
        /// </summary>
        Vector2 Position { get; }
        Vector3 Velocity { get; }
        Transform TargetTransform { get; }
        Transform TargetContainer { get; }
        IDestroyableController DestroyableController { get; }

        float Health { get; }
        bool Visible { get; }
        bool AutoTarget { get; }

        /// <summary>
        /// SetAutoTarget takes a target position along with the flag.
        /// </summary>
        void SetAutoTarget(bool autoTarget, Vector3 targetPosition);
    }
}
