using NORLAVEX.Battle.Weapon.Range.View;
using UnityEngine;

namespace NORLAVEX.Battle.Weapon
{
    /// <summary>
    /// This is the view type the single shot controller drives.
    /// </summary>
    public sealed class SingleShootView : RangedWeaponView<Domain.SingleShootModel>
    {
    }
}
