using UnityEngine;

namespace NORLAVEX.Battle.Destroyable
{
    /// <summary>
    /// Scene side of a destroyable: its root transform, the point aimed at and the holder of the
    /// info views shown above it.
    /// </summary>
    public interface IDestroyableView
    {
        Transform Transform { get; }

        Transform Target { get; }

        Transform TargetContainer { get; }
    }
}
