/*
 * Armor character modifier that also stores a WeaponCategory and appends it to TypeString, giving
 * "Armor/" followed by the category name.
 */
using Design.Model.Enums;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Design.Model.Entity.Modifiers.Character
{
    public class ArmorModifier : CharacterModifier
    {
        /// <summary>
        /// Explicit column name, the same one WeaponModifier and the quest targets use.
        /// </summary>
        [Column(nameof(WeaponCategory))]
        public WeaponCategory WeaponCategory { get; set; }

        public override CharacterAttributeType Type => CharacterAttributeType.Armor;

        public override string TypeString => $"{Type}/{WeaponCategory}";

    }
}
