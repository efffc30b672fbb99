using NORLAVEX.Battle.Weapon.Range.View;
using UnityEngine;

namespace NORLAVEX.Battle.Weapon
{
    /// <summary>
    /// This is the view type the scatter controller drives.
    /// </summary>
    public sealed class ScatterShootWeaponView : RangedWeaponView<Domain.ScatterShootModel>
    {
    }
}
