using NORLAVEX.Battle.Weapon;
using UnityEngine;

namespace NORLAVEX.Battle.Destroyable
{
    /// <summary>
    /// Finds destroyables by the transform a projectile hit and reports the hits.
    /// </summary>
    public interface IDestroyableManager
    {
        void RegisterDestroyable(Transform transform, IDestroyableController destroyableController);

        /// <summary>
        /// A transform that no registered destroyable owns is ignored.
        /// </summary>
        void DealDamage(WeaponShootData shootData, int weaponRuntimeId, Transform target, float damageFactor);
    }
}
