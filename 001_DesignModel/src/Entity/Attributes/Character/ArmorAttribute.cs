/*
 * Character attribute of Type Armor that also stores a WeaponCategory, mapped to a database column
 * named WeaponCategory.
 */
using System.ComponentModel.DataAnnotations.Schema;
using Design.Model.Enums;

namespace Design.Model.Entity.Attributes.Character
{
    public class ArmorAttribute : CharacterAttribute
    {
        [Column("WeaponCategory")]
        public WeaponCategory WeaponCategory { get; set; }

        public override CharacterAttributeType Type => CharacterAttributeType.Armor;
    }
}
