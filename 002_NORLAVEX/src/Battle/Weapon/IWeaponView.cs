/*
 * Weapon view that has a transform, can be parented into a container with Euler angles, and takes
 * a barrel end transform.
 */
using UnityEngine;

namespace NORLAVEX.Battle.Weapon
{
	public interface IWeaponView
    {
        Transform WeaponTransform { get; }

        void SetParent(WeaponContainer container, Vector3 eulerAngle);

        void SetBarrelEnd(Transform barrelEnd);
    }
}
