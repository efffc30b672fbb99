using NORLAVEX.Battle.Destroyable;
using UnityEngine;

namespace NORLAVEX.Battle.Targeting.Aiming
{
    /// <summary>
    /// Tells a weapon what it shoots at: the active target, or the one found along a direction.
    /// </summary>
    public interface IAimController
    {
        float ShootAnimationTime { get; }

        IDestroyableController GetTarget();

        IDestroyableController GetTargetWithHelper(Vector3 direction, bool hitted);
    }
}
