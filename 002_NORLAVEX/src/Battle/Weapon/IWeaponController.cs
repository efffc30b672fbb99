/*
 * Disposable weapon controller that exposes its transform and model, a CanShoot gate and the
 * reload state. It raises events for magazine updates and reload progress, each of which passes
 * the controller itself first.
 */
using NORLAVEX.Battle.Targeting;
using NORLAVEX.UI.Game.HUD;
using UnityEngine;
using System;

namespace NORLAVEX.Battle.Weapon
{
    public interface IWeaponController : IWeapon, IDisposable
    {
        event Action<IWeaponController, float, int> UpdateAmmoMagazineEvent;

        event Action<IWeaponController, float> AmmoReloadingEvent;

        Transform WeaponTransform { get; }

        IWeaponModel WeaponModel { get; }

        bool CanShoot();

        bool IsReloading();

        void Shoot(WeaponShootData data);

        /// <summary>
        /// Attaches the weapon to a container with the given Euler rotation.
        /// </summary>
        void SetWeaponContainer(WeaponContainer container, Vector3 eulerAngle);

        /// <summary>
        /// Sets the weapon barrel transform.
        /// </summary>
        /// <param name="barrelEnd">Barrel end.</param>
        void SetWeaponEnd(Transform barrelEnd);

        /// <summary>
        /// Applies a WeaponReloadBehaviour together with a primary flag.
        /// </summary>
        void ApplyWeaponReload(WeaponReloadBehaviour reloadBehaviour, bool primary);
    }
}
