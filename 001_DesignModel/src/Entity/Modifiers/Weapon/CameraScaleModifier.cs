/*
 * Weapon modifier fixed to CameraScale; TypeString gives "CameraScale/" followed by its
 * WeaponCategory name.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Design.Model.Enums;

namespace Design.Model.Entity.Modifiers.Weapon
{
    public class CameraScaleModifier : WeaponModifier
    {
        public override WeaponAttributeType Type => WeaponAttributeType.CameraScale;
    }
}
