/*
 * Weapon attribute whose Type always reports the CameraScale value.
 */
using Design.Model.Enums;

namespace Design.Model.Entity.Attributes.Weapon
{
    public class CameraScaleAttribute : WeaponAttribute
    {
        public override WeaponAttributeType Type => WeaponAttributeType.CameraScale;
    }
}
