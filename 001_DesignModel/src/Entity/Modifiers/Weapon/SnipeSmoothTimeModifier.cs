/*
 * Weapon modifier fixed to SnipeSmoothTime; TypeString gives "SnipeSmoothTime/" plus its
 * WeaponCategory.
 */
using System.ComponentModel.DataAnnotations.Schema;
using Design.Model.Enums;

namespace Design.Model.Entity.Modifiers.Weapon
{
    public class SnipeSmoothTimeModifier : WeaponModifier
    {
        public override WeaponAttributeType Type => WeaponAttributeType.SnipeSmoothTime;
    }
}
