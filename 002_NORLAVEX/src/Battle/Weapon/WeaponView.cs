/*
 * Base MonoBehaviour for weapon views. It keeps the model given to InitView and snaps itself under
 * a container's BarrelEnd with a given local rotation. It also stores a separate BarrelEnd, which
 * ranged views use to place muzzle effects.
 */
using UnityEngine;

namespace NORLAVEX.Battle.Weapon
{
    public abstract class WeaponView<T> : MonoBehaviour, IWeaponView where T : class, IWeaponModel
    {
        public Transform WeaponTransform => transform;
        
        public Transform BarrelEnd { get; set; }

        protected T Model { get; private set; }

        public virtual void InitView(T model)
        {
            Model = model;
        }

        public void SetParent(WeaponContainer container, Vector3 eulerAngle)
        {
            transform.parent = container.BarrelEnd;
            // A zero local position places the weapon exactly at the container's point; only the
            // rotation comes from the caller.
            transform.localPosition = Vector3.zero;
            transform.localEulerAngles = eulerAngle;
        }

        public void SetBarrelEnd(Transform barrelEnd)
        {
            BarrelEnd = barrelEnd;
        }
    }
}
