/*
 * Weapon attribute whose only addition is a fixed Type of SnipeSmoothTime.
 */
using Design.Model.Enums;

namespace Design.Model.Entity.Attributes.Weapon
{
    public class SnipeSmoothTimeAttribute : WeaponAttribute
    {
        public override WeaponAttributeType Type => WeaponAttributeType.SnipeSmoothTime;
    }
}
