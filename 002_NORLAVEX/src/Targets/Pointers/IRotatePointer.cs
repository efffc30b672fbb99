/*
 * A pointer that exposes a direction, whether that direction shoots, and a setter for its cancel
 * flag.
 */
using UnityEngine;


namespace NORLAVEX.Targets.Pointers
{
    public interface IRotatePointer
    {
        bool IsDirectionShoot { get; }
        Vector3 Direction { get; }
        void SetCancelStatus(bool cancel);

    }
}
