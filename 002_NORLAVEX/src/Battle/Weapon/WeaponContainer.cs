/*
 * Holds the transform that weapon views are parented under; controllers also use it as their
 * WeaponTransform.
 */
using UnityEngine;

namespace NORLAVEX.Battle.Weapon
{
    public class WeaponContainer
    {
        public WeaponContainer(Transform barrelEnd)
        {
            BarrelEnd = barrelEnd;
        }
        
         public Transform BarrelEnd { get; private set; }
    }
}
