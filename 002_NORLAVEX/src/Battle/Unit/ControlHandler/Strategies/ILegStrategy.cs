/*
 * Leg movement strategy bound to a unit controller through Initialize and driven by throttle, turn
 * axis and Idle or Run state, stepped through FixedUpdate with a delta time.
 */
using System;
using UnityEngine;

namespace NORLAVEX.Battle.Unit.ControlHandler.Strategies
{
    public interface ILegStrategy
    {
        void Initialize(IUnitController controller);

        void SetThrottle(float throttle);
        
        void SetTurnAxis(float turnAxis);

        void SetState(LegState state);

        void FixedUpdate(float deltaTime);

        void SetForcePosition(Vector3 position, float time, Action<bool> callback);
    }
}
