/*
 * Control strategy that adds axis events. Throttle and turn carry two floats each and the weapon
 * axes carry one. Update ticks and position restore requests with a callback are also raised as
 * events.
 */
using System;
using UnityEngine;

namespace NORLAVEX.Controls
{
    public interface IControlAxisStrategy : IControlStrategy
    {
        event Action<float, float> ThrottleEvent;

        event Action<float, float> TurnAxisEvent;

        event Action<float> WeaponThrottleEvent;

        event Action<float> WeaponTurnAxisEvent;

        event Action<float> Update;

        event Action<float> FixedUpdate;

        event Action<Vector3, float, Action<bool>> RestorePositionEvent;
    }
}
