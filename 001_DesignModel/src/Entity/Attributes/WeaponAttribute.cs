/*
 * Base for weapon attributes; the non-nullable WeaponId ties each one to exactly one Weapon.
 */
using Design.Model.Enums;
using Design.Model.Json;

namespace Design.Model.Entity.Attributes
{
    public abstract class WeaponAttribute : Attribute<WeaponAttributeType>
    {
        [ClientExclude]
        public Design.Model.Entity.Weapon Weapon { get; set; }

        [ClientExclude]
        public int WeaponId { get; set; }
    }
}
