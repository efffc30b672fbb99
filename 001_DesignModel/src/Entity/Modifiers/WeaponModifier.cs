/*
 * Base for weapon modifiers; it adds a WeaponCategory and builds TypeString as Type, a slash, then
 * the category name.
 */
using Design.Model.Enums;
using System.ComponentModel.DataAnnotations.Schema;

namespace Design.Model.Entity.Modifiers
{
    public abstract class WeaponModifier : Modifier<WeaponAttributeType>
    {
        [Column(nameof(WeaponCategory))]
        public WeaponCategory WeaponCategory { get; set; }
        public override string TypeString => $"{Type}/{WeaponCategory}";
    }
}
