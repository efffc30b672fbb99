using NORLAVEX.Battle.Unit;
using NORLAVEX.Battle.Weapon;
using UnityEngine;

namespace NORLAVEX.Factory
{
    /// <summary>
    /// Creates weapon controllers and weapon visuals.
    /// </summary>
    public interface IWeaponFactory
    {
        /// <summary>
        /// Instantiates, injects and initializes IWeaponController
        /// </summary>
        /// <param name="designId">weapon designId to know WHAT weapon we should instantiate</param>
        /// <param name="runtimeId">unique weapon runtime id to get additional weapon parameters</param>
        /// <param name="chargedAmmo">unit data, it is a number of decreasing ammo</param>
        /// <param name="unit">unit that will hold this weapon</param>
        /// <returns> IWeapon </returns>
        IWeaponController GetWeapon(int designId, int runtimeId, int chargedAmmo, IUnitController unit);

        /// <summary>
        /// Loads a weapon visual by asset name, with no controller.
        /// </summary>
        GameObject GetVisual(string assetName);
    }
}
