/*
 * Melee weapon view that adds a PlayShoot call to IWeaponView.
 */
namespace NORLAVEX.Battle.Weapon.Melee.View
{
    public interface IMeleeWeaponView : IWeaponView
    {
        void PlayShoot();
    }
}
