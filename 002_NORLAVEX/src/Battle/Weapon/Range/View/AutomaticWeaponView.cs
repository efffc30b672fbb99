/*
 * Binds the shared ranged weapon view to the automatic weapon model.
 */
using NORLAVEX.Battle.Weapon.Range.Model;

namespace NORLAVEX.Battle.Weapon.Range.View
{
    public class AutomaticWeaponView : RangedWeaponView<AutomaticWeaponModel>
    {
    }
}
