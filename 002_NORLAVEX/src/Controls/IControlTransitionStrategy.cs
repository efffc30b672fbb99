/*
 * Control strategy that also reports a position and rotation pair.
 */
using System;
using UnityEngine;

namespace NORLAVEX.Controls
{
    public interface IControlTransitionStrategy : IControlStrategy
    {
        event Action<Vector3, Quaternion> PositionRotationEvent;
    }
}
