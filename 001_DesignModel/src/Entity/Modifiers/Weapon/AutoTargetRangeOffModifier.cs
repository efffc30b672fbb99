/*
 * Weapon modifier fixed to AutoTargetRangeOff; TypeString gives "AutoTargetRangeOff/" followed by
 * its WeaponCategory name.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Design.Model.Enums;

namespace Design.Model.Entity.Modifiers.Weapon
{
    public class AutoTargetRangeOffModifier : WeaponModifier
    {
        public override WeaponAttributeType Type => WeaponAttributeType.AutoTargetRangeOff;
    }
}
