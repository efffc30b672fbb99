/*
 * Weapon modifier fixed to AutoTargetRangeOn; TypeString gives "AutoTargetRangeOn/" followed by
 * its WeaponCategory name.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Design.Model.Enums;

namespace Design.Model.Entity.Modifiers.Weapon
{
    public class AutoTargetRangeOnModifier : WeaponModifier
    {
        public override WeaponAttributeType Type => WeaponAttributeType.AutoTargetRangeOn;
    }
}
