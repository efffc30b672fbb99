/*
 * Ranged model with no presets of its own. It leaves all stats at their defaults, and since it
 * never calls RefreshWeapon, ShootTimer starts at 0.
 */
using NORLAVEX.Attributes;
using NORLAVEX.Battle.Inventory;
using NORLAVEX.Battle.Weapon.Domain;
using Design.Model.Enums;

namespace NORLAVEX.Battle.Weapon.Range.Model
{
    public class AutomaticWeaponModel : RangedWeaponModel
    {
        public AutomaticWeaponModel(WeaponCategory category, WeaponAnimationType weaponAnimationType, Ammo ammo,
            int chargedAmmo) : base(category, weaponAnimationType, ammo, chargedAmmo)
        {
        }
    }
}
