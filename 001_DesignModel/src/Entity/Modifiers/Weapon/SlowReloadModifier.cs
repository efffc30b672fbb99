/*
 * Weapon modifier fixed to SlowReload; TypeString gives "SlowReload/" plus its WeaponCategory.
 */
using System.ComponentModel.DataAnnotations.Schema;
using Design.Model.Enums;

namespace Design.Model.Entity.Modifiers.Weapon
{
    public class SlowReloadModifier : WeaponModifier
    {
        public override WeaponAttributeType Type => WeaponAttributeType.SlowReload;
    }
}
