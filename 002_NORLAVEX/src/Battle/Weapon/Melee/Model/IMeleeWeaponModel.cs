/*
 * Melee weapon data that adds a read-only hit angle to IWeaponModel.
 */
namespace NORLAVEX.Battle.Weapon.Melee.Model
{
    public interface IMeleeWeaponModel : IWeaponModel
    {
        float HitAngle { get; }
    }
}
